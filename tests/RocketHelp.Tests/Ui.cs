/*
 * Runs test bodies on an STA thread and reaches into forms by control name. Parallel runs are
 * turned off because tests share the clipboard, static state and the server port.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RocketHelp.Tests
{
    // Roda cada teste numa thread STA, como a de Program.Main.
    static class Ui
    {
        public static void Run(Action acao)
        {
            Exception erro = null;
            // Captures the exception, because an exception on this thread would not reach the
            // test. It is rethrown on the caller wrapped in a new Exception that keeps the message
            // and the inner error.
            Thread thread = new Thread(() =>
            {
                try { acao(); }
                catch (Exception ex) { erro = ex; }
            });
            // The clipboard and WinForms need a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (erro != null)
                throw new Exception(erro.Message, erro);
        }

        // Entrega WM_HOTKEY à barra como o Windows faria.
        public static void Atalho(Form barra, IntPtr tecla)
        {
            Message m = Message.Create(barra.Handle, 0x0312, IntPtr.Zero, tecla);
            // WndProc is protected, so reflection is needed; the message id matches WM_HOTKEY.
            barra.GetType().GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(barra, new object[] { m });
        }

        public static T Controle<T>(Form form, string nome) where T : Control
        {
            // Searches nested controls; a missing name throws because the result array is empty.
            return (T)form.Controls.Find(nome, true)[0];
        }
    }
}
