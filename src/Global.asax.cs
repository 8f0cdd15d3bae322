using System;
using System.Web;
using System.Web.SessionState;
using MojaPierwszaAplikacjaAspNet.Models;
using System.IO;


namespace MojaPierwszaAplikacjaAspNet
{
    public class Global : System.Web.HttpApplication
    {

        public const string nazwaZmiennej_Wpisy = "wpisy";
        public const string nazwaZmiennej_NazwaUżytkownika = "nazwaUżytkownika";

        protected void Application_Start(object sender, EventArgs e)
        {
            // One Wpisy object is shared by every request for the life of the application. Its
            // constructor loads the saved entries from the XML file.
            Application.Add(Global.nazwaZmiennej_Wpisy, new Wpisy());
        }

        protected void Application_End(object sender, EventArgs e)
        {
            //  Code that runs on application shutdown
        }

        private const string nazwaPliku_LogTxt = "d:\\log.txt";
        /// <summary>
        /// Any failure while writing is swallowed, so logging never throws into the caller. A
        /// message that cannot be written is lost without notice.
        /// </summary>
        public static void Log( string opisBłędu)
        {
            // Window security: należy pamiętać, aby nadać usewrowi NETWORK SERVICE prawo WRITE w docelowym katalogu (przez wskazany plik)

            try
            {
                File.AppendAllText(nazwaPliku_LogTxt, DateTime.Now.ToString() + ": " + opisBłędu + Environment.NewLine);
            }
            catch
            {
            }
        }


    }

}
