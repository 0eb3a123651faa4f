/*
 * Holds one monitored application's display order, kind and URL, plus the version, date and time
 * parsed from the text that URL returns. GetVersionURL fetches that text through the shared
 * Controller cache.
 */
using RocketHelp.Controllers;
using System;
using static RocketHelp.Controllers.App;

namespace RocketHelp.Controllers
{
    public class App
    {
        public enum AppType
        {
            Service,
            OSMobileAndroid,
            OSMobileIOS,
            OSSupervisorAndroid,
            OSSupervisorIOS,
            ProspectMobileAndroid,
            ProspectMobileIOS,
            AllManagerAndroid,
            AllManagerIOS,
            IntegraService,
            IntegraServiceWeb,
            Nfse,
            PortalService,
            ServiceMailService,
            GRDesktop,
            MessageHub,
            BICliente,
            BI,
            PIBack,
            PIFront,
        }

        /// <summary>
        /// Sort key that VersionRocket.GetListVersions uses to order the returned apps.
        /// </summary>
        public int Ordem;
        public AppType Type;

        public string Descricao = "";
        public string NumVersion = "";
        public string Date = "";
        public string Time = "";
        public string Url = "";
        public string TextoResponse = "";

        public App()
        {
            Type = AppType.Service;
        }
        public string GetVersionURL()
        {
            // An App with no URL makes no request, returns an empty string and leaves
            // TextoResponse unchanged.
            if (Url.Length <= 0)
                return "";
            TextoResponse = Controller.GetDataURL(Url);
            return TextoResponse;
        }
    }
}
