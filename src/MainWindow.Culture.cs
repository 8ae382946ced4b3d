/*
 * Fills seven interface caption strings in one of several languages, picked by the integer held in
 * migrationVersionIndex. ApplyCulture writes each caption back through its ref parameters, so the
 * caller passes in its own variables and reads the translated text from them afterwards. Values 0
 * to 6 each select a fixed set of words, and any other value writes nothing.
 */
using System.Windows.Forms;

namespace DalveLia
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Selects the caption set. As an int field it starts at 0, so the French set is used until
        /// something assigns another value.
        /// </summary>
        int migrationVersionIndex;

        /// <summary>
        /// Every parameter is ref, so the caller's variables must already hold values. An index
        /// outside 0 to 6 leaves them exactly as passed. st_html and st_minute get the same text in
        /// every branch.
        /// </summary>
        void ApplyCulture(ref string st_html, ref string st_hour, ref string st_minute, ref string st_months, ref string st_to, ref string st_subject, ref string st_body)
        {
            // Each branch assigns all seven strings, so a matched index never mixes words from two
            // languages.
            if (migrationVersionIndex == 0)
            {
                st_html = "HTML";
                st_hour = "hors";
                st_minute = "min";
                st_months = "mois";
                st_to = "À";
                st_subject = "Objet";
                st_body = "Corps";
            }
            else
                if (migrationVersionIndex == 1)
                {
                    st_html = "HTML";
                    st_hour = "hours";
                    st_minute = "min";
                    st_months = "months";
                    st_to = "To";
                    st_subject = "Subject";
                    st_body = "Body";
                }
                else
                    if (migrationVersionIndex == 2)
                    {
                        st_html = "HTML";
                        st_hour = "ore";
                        st_minute = "min";
                        st_months = "mesi";
                        st_to = "A";
                        st_subject = "Oggetto";
                        st_body = "Corpo";
                    }
                    else
                        if (migrationVersionIndex == 3)
                        {
                            st_html = "HTML";
                            st_hour = "uren";
                            st_minute = "min";
                            st_months = "maanden";
                            st_to = "Aan";
                            st_subject = "Onderwerp";
                            st_body = "Lichaam";
                        }
                        else
                            if (migrationVersionIndex == 4)
                            {
                                // Index 4 gives the same Dutch strings as index 3, so the two
                                // values are interchangeable here.
                                st_html = "HTML";
                                st_hour = "uren";
                                st_minute = "min";
                                st_months = "maanden";
                                st_to = "Aan";
                                st_subject = "Onderwerp";
                                st_body = "Lichaam";
                            }
                            else
                                if (migrationVersionIndex == 5)
                                {
                                    st_html = "HTML";
                                    st_hour = "Horas";
                                    st_minute = "min";
                                    st_months = "meses";
                                    st_to = "Para";
                                    st_subject = "Assunto";
                                    st_body = "Organismo";
                                }
                                else
                                    if (migrationVersionIndex == 6)
                                    {
                                        // This is the last case. An index of 7 or above, or a
                                        // negative one, matches no branch and the method returns
                                        // with nothing changed.
                                        st_html = "HTML";
                                        st_hour = "timmar";
                                        st_minute = "min";
                                        st_months = "månader";
                                        st_to = "Till";
                                        st_subject = "Ämne";
                                        st_body = "Kropp";
                                    }
        }
    }
}
