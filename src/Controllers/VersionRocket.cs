/*
 * Keeps a static registry of apps whose versions are checked. GetVersions fetches each app's URL
 * and turns the response into version, date or time fields, using a parser chosen by the app's
 * Type. AddApp must register apps first, because GetVersions throws when the registry is empty;
 * GetListVersions then returns the apps that have something to show, sorted by Ordem. Parse errors
 * are caught per app, so a malformed response leaves that app's fields as they were and the loop
 * goes on.
 */
using RocketHelp.Controllers;
using System;
using System.Collections.Generic;
using System.Linq;
using static RocketHelp.Controllers.App;

namespace RocketHelp.Controllers
{
  public class VersionRocket
  {
    /// <summary>
    /// AddApp does not check for duplicates; UpdateApp matches entries by Type.
    /// </summary>
    static List<App> ListAppVersions = new List<App>();

    /// <summary>
    /// Set after the loop finishes; an exception that escapes the loop skips this assignment.
    /// </summary>
    public static DateTime DataLastGet = new DateTime();
    public static bool IsOpen = false;

    public static void AddApp(int ordem, string appDescription, string url, App.AppType type)
    {
      App app = new App();
      app.Ordem = ordem;
      app.Descricao = appDescription;
      app.Url = url;
      app.Type = type;
      ListAppVersions.Add(app);
    }

    public static void GetVersions()
    {
      if (ListAppVersions.Count == 0)
        throw new Exception("Nenhum app regsitrado para busca!"); 
      try
      {
        Controller.Notificacao.Write("Buscando lista de atualizações", 3);

        // Iterates a copy because UpdateApp assigns list slots, and assigning through the List
        // indexer during a foreach over the same list would make the enumerator throw.
        var list = ListAppVersions.ToArray();
        foreach (App item in list)
        {
          var response = item.GetVersionURL();
          FormatResponse(item, response);
        }
        DataLastGet = DateTime.Now;
      }
      catch (Exception ex)
      {
        Console.WriteLine(ex.Message);
      }
    }

    public static List<App> GetListVersions()
    {
      // Drops apps with neither a version nor a time. An unreachable app still appears, because
      // FormatResponse sets its Time to the unavailable text.
      var orderList = ListAppVersions.FindAll(v => v.NumVersion.Length > 0 || v.Time.Length > 0);
      return orderList.OrderBy(v => v.Ordem).ToList();
    }

    public static void UpdateApp(App app)
    {
      // The Type must already be registered; otherwise FindIndex returns -1 and the indexer
      // throws. The first entry with that Type is the one replaced.
      var index = ListAppVersions.FindIndex(v => v.Type == app.Type);
      ListAppVersions[index] = app;
    }

    private static void FormatResponse(App app, string data)
    {
      try
      {
        
        // An empty response comes from a missing URL or a failed request in Controller.GetDataURL.
        if (data.Length == 0)
        {
          app.Time = "INDISPONÍVEL";
          UpdateApp(app);
          return;
        }
        switch (app.Type)
        {
          case AppType.Service:
            FormatService(app, data);
            break;
          case AppType.OSMobileAndroid:
            FormatOSMobileAndroid(app, data);
            break;
          case AppType.OSMobileIOS:
            FormatOSMobileIOS(app, data);
            break;
          case AppType.OSSupervisorAndroid:
            FormatOSSupervisorAndroid(app, data);
            break;
          case AppType.OSSupervisorIOS:
            FormatOSSupervisorIOS(app, data);
            break;
          case AppType.ProspectMobileAndroid:
            FormatProspectMobileAndroid(app, data);
            break;
          case AppType.ProspectMobileIOS:
            FormatProspectMobileIOS(app, data);
            break;
          case AppType.AllManagerAndroid:
            FormatAllManagerAndroid(app, data);
            break;
          case AppType.AllManagerIOS:
            FormatAllManagerIOS(app, data);
            break;
          case AppType.ServiceMailService:
            FormatServiceMailServer(app, data);
            break;
          case AppType.IntegraService:
            FormatIntegraService(app, data);
            break;
          case AppType.IntegraServiceWeb:
            FormatIntegraServiceWeb(app, data);
            break;
          case AppType.Nfse:
            FormatNfse(app, data);
            break;
          case AppType.BICliente:
            FormatBIClient(app, data);
            break;
          case AppType.MessageHub:
            FormatMessageHub(app, data);
            break;
          case AppType.PortalService:
            FormatPortalCliente(app, data);
            break;
          case AppType.GRDesktop:
            FormatGRDesktop(app, data);
            break;
          case AppType.PIBack:
            FormatPIBack(app, data);
            break;
          case AppType.PIFront:
            FormatPIFront(app, data);
            break;
          // BI has no parser here, so a non-empty response leaves its fields as they were.
          default:
            break;
        }

      }
      catch (Exception ex)
      {
        // Index and format errors from the parsers end up here, so GetVersions moves on to the
        // next app.
        Console.WriteLine("FormatResponse: " + ex.Message);
      }
    }

    public static void FormatService(App app, string data)
    {
      if (data.Length <= 0)
        return;

      // HTML line breaks count as newlines, so an HTML page and a plain text body parse the same
      // way.
      string auxStr = data.Replace("<br>", "\n");
      string[] retSplitLineBr = auxStr.Split('\n');

      // leitura segunda linha que retorno a data e horario da alteração
      string[] newDate = retSplitLineBr[0].Split('\n');
      // Takes the first line, turns ' = ' into '=' and splits the right-hand side on a space, so
      // 'X = D T' gives Date D and Time T. A line without '=' or without a space throws.
      newDate = newDate[0].Replace(" = ", "=").Split('=');
      newDate = newDate[1].Split(' ');


      app.Date = newDate[0].Trim();
      app.Time = newDate[1].Trim();
      UpdateApp(app);
    }
    public static void FormatServiceMailServer(App app, string data)
    {
      if (data.Length <= 0)
        return;
      
      string auxStr = data.Replace("<br>", "\n");
      string[] retSplitLineBr = auxStr.Split('\n');

      // leitura segunda linha que retorno a data e horario da alteração (CASO DO SERVICEMAIL )
      string[] newDate = retSplitLineBr[1].Split('\n');
      // Same parsing as FormatService, but on the line at index 1, so a one-line response throws.
      newDate = newDate[0].Replace(" = ", "=").Split('=');
      newDate = newDate[1].Split(' ');
      app.Date = newDate[0].Trim();
      app.Time = newDate[1].Trim();
      UpdateApp(app);
    }

    public static void FormatIntegraService(App app, string data)
    {
      if (data.Length <= 0)
        return;

      // The whole trimmed body is the version; Trim also removes a trailing CR and LF.
      app.NumVersion = data.Trim();
      UpdateApp(app);
    }
    public static void FormatIntegraServiceWeb(App app, string data)
    {
      if (data.Length <= 0)
        return;

      app.NumVersion = data.Trim();
      UpdateApp(app);
    }

    public static void FormatMessageHub(App app, string data)
    {
      if (data.Length <= 0)
        return;

      // Removes every LF before trimming, so a version broken over several lines is joined back
      // together.
      app.NumVersion = data.Replace("\n", "").Trim();
      UpdateApp(app);
    }

    public static void FormatNfse(App app, string data)
    {
      if (data.Length <= 0)
        return;

      string[] splitText = data.Split('\n');
      // Uses the first line only; ' - ' becomes '-' and tabs are dropped, so 'V - D' gives version
      // V and date D. Only the first two pieces are kept, so a date containing '-' is cut at its
      // first dash.
      splitText = splitText[0].Replace(" - ", "-").Replace("\t", "").Split('-');

      app.NumVersion = splitText[0].Trim();
      app.Date = splitText[1].Trim();
      UpdateApp(app);
    }

    public static void FormatBIClient(App app, string data)
    {
      if (data.Length <= 0)
        return;

      app.NumVersion = data.Trim();
      UpdateApp(app);
    }

    public static void FormatOSMobileAndroid(App app, string data)
    {
      if (data.Length <= 0)
        return;

      // Each mobile and manager parser reads one fixed line of a key=value list, here the line at
      // index 3. The value after '=' is trimmed, which also strips a trailing CR, so 'k = 1.2'
      // gives '1.2'.
      string[] newVersion = data.Split('\n')[3].Split('=');
      app.NumVersion = newVersion[1].Trim();
      UpdateApp(app);
    }
    public static void FormatOSMobileIOS(App app, string data)
    {
      if (data.Length <= 0)
        return;

      string[] newVersion = data.Split('\n')[4].Split('=');
      app.NumVersion = newVersion[1].Trim();
      UpdateApp(app);
    }

    public static void FormatOSSupervisorIOS(App app, string data)
    {
      if (data.Length <= 0)
        return;

      string[] newVersion = data.Split('\n')[6].Split('=');
      app.NumVersion = newVersion[1].Trim();
      UpdateApp(app);
    }
    public static void FormatOSSupervisorAndroid(App app, string data)
    {
      if (data.Length <= 0)
        return;

      string[] newVersion = data.Split('\n')[5].Split('=');
      app.NumVersion = newVersion[1].Trim();
      UpdateApp(app);
    }

    public static void FormatProspectMobileAndroid(App app, string data)
    {
      if (data.Length <= 0)
        return;

      string[] newVersion = data.Split('\n')[7].Split('=');
      app.NumVersion = newVersion[1].Trim();
      UpdateApp(app);
    }
    public static void FormatAllManagerAndroid(App app, string data)
    {
      if (data.Length <= 0)
        return;

      string[] newVersion = data.Split('\n')[0].Split('=');
      app.NumVersion = newVersion[1].Trim();
      UpdateApp(app);
    }
    public static void FormatAllManagerIOS(App app, string data)
    {
      if (data.Length <= 0)
        return;

      string[] newVersion = data.Split('\n')[1].Split('=');

      app.NumVersion = newVersion[1].Trim();
      UpdateApp(app);
    }
    public static void FormatProspectMobileIOS(App app, string data)
    {
      if (data.Length <= 0)
        return;

      string[] newVersion = data.Split('\n')[8].Split('=');
      app.NumVersion = newVersion[1].Trim();
      UpdateApp(app);
    }
    public static void FormatGRDesktop(App app, string data)
    {
      if (data.Length <= 0)
        return;

      // Only CRLF pairs are removed; a lone LF inside the text stays, and Trim removes it only at
      // the ends.
      app.NumVersion = data.Replace("\r\n", "").Trim();
      UpdateApp(app);
    }

    public static void FormatPortalCliente(App app, string data)
    {
      if (data.Length <= 0)
        return;

      app.NumVersion = data.Trim();
      UpdateApp(app);
    }
    //PIBackService
    public static void FormatPIBack(App app, string data)
    {
      if (data.Length <= 0)
        return;

      //LastWriteTime         : 07/02/2022 17:27:07 - LastWriteTime         : 07/02/2022 17:24:54 - LastWriteTime         : 07/02/2022 17:24:08

      app.Date = data.Substring(29, 10);
      // Reads fixed columns: 10 characters from index 29 as Date and 8 from index 40 as Time. A
      // response shorter than 48 characters throws, and FormatResponse catches it. The fields are
      // set on the registered instance itself, so no UpdateApp call is needed.
      app.Time = data.Substring(40, 8);
    }
    //PIFronted
    public static void FormatPIFront(App app, string data)
    {
      if (data.Length <= 0)
        return;

      // LastWriteTime         : 07/02/2022 17:26:30 - 
      app.Date = data.Substring(29, 10);
      // Same fixed columns as FormatPIBack.
      app.Time = data.Substring(40, 8);
    }

    /// <summary>
    /// Parses the same fixed columns as FormatPIFront.
    /// </summary>
    public static void FormatServiceNFSe(App app, string data)
    {
      if (data.Length <= 0)
        return;

      // LastWriteTime         : 07/02/2022 17:26:30 - 
      app.Date = data.Substring(29, 10);
      app.Time = data.Substring(40, 8);
    }
  }
}
