/*
 * Holds one posted entry: author name, text, timestamp and client IP address, set once by the
 * constructor and exposed only through getters, so an entry cannot change after creation. Wpisy
 * builds these from form input or from XML and writes each property back out.
 */
using System;
using System.Web;


namespace MojaPierwszaAplikacjaAspNet.Models
{
    public class Wpis
    {
        private string nazwaUżytkownika;
        private string treść ;
        private DateTime data;
        private string adresIP;


        public Wpis( string nazwaUżytkownika, string treść, DateTime data, string adresIP)
        {
            this.nazwaUżytkownika = nazwaUżytkownika;
            this.treść = treść;
            this.data = data;
            this.adresIP = adresIP;
         }

        public string NazwaUżytkownika
        {
            get { return nazwaUżytkownika; }
        }

        public string Treść
        {
            get { return treść; }
        }

        public DateTime Data
        {
            get { return data;  }
        }

        public string AdresIP
        {
            get { return adresIP; }
        }
    }
}
