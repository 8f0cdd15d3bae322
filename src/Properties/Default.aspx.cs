/*
 * Code-behind of the entry page: on every request it reads the shared Wpisy object from
 * application state, renders all entries into Label1 as HTML, and fills the name box from a cookie
 * on first load. Posting the form adds an entry with the client address and current time,
 * re-renders the list so the new entry appears, and stores the name in a cookie for seven days.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MojaPierwszaAplikacjaAspNet.Models;

namespace MojaPierwszaAplikacjaAspNet.Properties
{
    public partial class Default : System.Web.UI.Page
    {
        private const string kolorParzysty = "blue";
        private const string kolorNieparzysty = "navy";

        protected void Page_Load(object sender, EventArgs e)
        {
            WyświetlanieWpisów();


            string przypomnijNazwę = przypomnijNazwęUżytkownika();
            // Only on the first load, so a name the user edits is not overwritten by the cookie on
            // postback.
            if (przypomnijNazwę != null && !IsPostBack) TextBox1.Text = przypomnijNazwę;
        }




        private static string KolorNagłówka(int numerWpisu)
        {
            // Colour follows the entry's index in the list, not its display position: with three
            // entries shown as 2, 1, 0 the headers are blue, navy, blue, and an entry keeps its
            // colour whichever order is used.
            return (numerWpisu % 2 == 0) ? kolorParzysty : kolorNieparzysty;
        }

        private string ŁańcuchWpisu(Wpis wpis, int numerWpisu)
        {
            string nagłówekOdpowiedzi = "<font color=" + KolorNagłówka(numerWpisu) + "><b> " + this.GetLocalResourceObject("DodanoDnia").ToString() + " " + wpis.Data.ToString() + "</b></font>";  //Data i godzina autora odp
            string treśćOdpowiedzi = HttpUtility.HtmlEncode(wpis.Treść) + "<br>";
            string ciałoOdpowiedzi = "<i>" + HttpUtility.HtmlEncode(wpis.NazwaUżytkownika) + "</i> (" + HttpUtility.HtmlEncode(wpis.AdresIP) + ")<br><hr>";
            return nagłówekOdpowiedzi + "<br>" + treśćOdpowiedzi + "<br>" + ciałoOdpowiedzi + "<p>";
        }



        private void WyświetlanieWpisów(bool odwróćKolejność = true)
        {
            Wpisy wpisy = (Wpisy)Application[Global.nazwaZmiennej_Wpisy];
            string łańcuchWszystkichWpisów = "";

            if (odwróćKolejność == false)
            {
                for (int i = 0; i < wpisy.Liczba; i++)
                {
                    łańcuchWszystkichWpisów += ŁańcuchWpisu(wpisy[i], i);
                }
            }
            else
            {
                for (int i = wpisy.Liczba - 1; i >= 0; i--)
                {
                    łańcuchWszystkichWpisów += ŁańcuchWpisu(wpisy[i], i);
                }
            }
            Label1.Text = łańcuchWszystkichWpisów;

        }

       
        protected void Button1_Click(object sender, EventArgs e)
        {
            // If either box is empty, the handler stops here without adding anything, and both
            // text boxes keep their values.
            if (TextBox1.Text == "" || TextBox2.Text == "") return;

            Wpisy wpisy = (Wpisy)Application[Global.nazwaZmiennej_Wpisy];

            Wpis nowyWpis = new Wpis(TextBox1.Text, TextBox2.Text, DateTime.Now, Request.UserHostAddress);

            wpisy.Dodaj(nowyWpis);

            // Page_Load already rendered the list before this click handler ran, so it is rebuilt
            // to include the new entry.
            WyświetlanieWpisów();

            TextBox2.Text = ""; // Czyszczenie aktualnego wpisu, by nie można było go dodać jeszcze raz                       

            zapamiętajNazwęUżytkownika(TextBox1.Text);
        }


        private void zapamiętajNazwęUżytkownika(string nazwaUżytkownika)
        {
            HttpCookie ciasteczko_nazwaUżytkownika = new HttpCookie(
                Global.nazwaZmiennej_NazwaUżytkownika, nazwaUżytkownika);

            ciasteczko_nazwaUżytkownika.Expires = DateTime.Now.AddDays(7);

            Response.Cookies.Add(ciasteczko_nazwaUżytkownika);
        }


        private string przypomnijNazwęUżytkownika()
        {
            if (Request.Cookies[Global.nazwaZmiennej_NazwaUżytkownika] != null)

                return Request.Cookies[Global.nazwaZmiennej_NazwaUżytkownika].Value;
            else
                return null;
        }
    }
}
