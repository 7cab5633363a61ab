/*
 * Maps a resource key to display text in one of four languages, chosen by the exact name of the
 * current thread's culture at each call. GetStr dispatches to a per-language switch; the French,
 * Spanish and Dutch tables hand any key they lack to the English table, and the English table
 * returns the key itself when it also lacks it. So for a non-null key a lookup never returns null
 * and never throws on an unknown key, and an unrecognised culture simply gets English.
 */
using System.Threading;

namespace Core.App.QualityAgent.ApplicationLogic
{
    /// <summary>
    /// Holds no state: every result is worked out afresh from the key and the culture in effect at
    /// the moment of the call, so text a caller fetched before a culture change keeps the old
    /// language.
    /// </summary>
    internal static class QAResource
    {
        /// <summary>
        /// For example, with the thread culture set to fr-CA, GetStr("SEND") goes to GetFrenchStr
        /// and returns "Envoyer...", while GetStr("NO_SUCH_KEY") passes through GetFrenchStr's
        /// default to GetEnglishStr and comes back as "NO_SUCH_KEY".
        /// </summary>
        public static string GetStr(string name)
        {
            // Matching is on the full culture name, so only es-MX, fr-CA and nl-NL select a
            // translation; other regional variants such as es-ES or fr-FR fall to the default
            // branch and get English.
            switch (Thread.CurrentThread.CurrentCulture.Name)
            {
                case "es-MX":
                    return GetSpanishStr(name);
                case "fr-CA":
                    return GetFrenchStr(name);
                case "nl-NL":
                    return GetDutchStr(name);
                default:
                    return GetEnglishStr(name);
            }
        }

        /// <summary>
        /// English is the base table and the final fallback for every other language; its default
        /// returns the key unchanged, so a missing key shows up on screen as its own identifier.
        /// </summary>
        private static string GetEnglishStr(string name)
        {
            switch (name)
            {
                case "FENDANEX_QUALITY_AGENT":
                    return "Fendanex Quality Agent";
                case "OPTIONAL_INFORMATION":
                    return "Optional Information:";
                case "NAME_OPTIONAL":
                    return "Name: (Optional)";
                case "EMAIL_OPTIONAL":
                    return "E-mail: (Optional)";
                case "PHONE_OPTIONAL":
                    return "Phone: (Optional)";
                case "WHAT_WERE_YOU_DOING":
                    return "What were you doing when the error occurred? (Optional)";
                case "APPLICATION_CLOSED_UNEXPECTEDLY":
                    // The embedded line breaks set where the message wraps, because the label that
                    // shows it auto-sizes to the text rather than wrapping it.
                    return "The application has closed unexpectedly.  If you would like to send the error report to Fendanex, please click\n the \"Send\" button below.\n\nFilling out the optional fields will help us better understand what went wrong and how to correct it.";
                case "SEND":
                    return "Send...";
                case "CANCEL":
                    return "Cancel";
                case "CLICK_HERE_TO_VIEW":
                    return "Click here to view the information that will be sent...";
                case "INFORMATION_THAT_WILL_BE_SENT":
                    return "This is the information that will be sent to Fendanex.";
                case "ERROR_REPORT_VIEWER":
                    return "Error Report Viewer";
                case "UNABLE_TO_CONNECT":
                    // Unlike the other entries, this one ends with a label and trailing spaces and
                    // carries no value of its own, so any status value has to be appended by the
                    // caller.
                    return "Unable to connect to Fendanex.\nThe report will be saved and sent later.\n\nStatus Code:  ";
                case "INVALID_EMAIL_ADDRESS":
                    return "Invalid email address.";
                case "ATTACH_ESTIMATE":
                    return "Attach estimate";
                default:
                    return name;
            }
        }

        /// <summary>
        /// Uses the same keys as the English table; any key not listed here falls through to
        /// GetEnglishStr, so a key added only to English still gives French users the English text
        /// rather than the raw key.
        /// </summary>
        private static string GetFrenchStr(string name)
        {
            switch (name)
            {
                case "FENDANEX_QUALITY_AGENT":
                    return "Agent du contrôle de la qualité de Fendanex";
                case "OPTIONAL_INFORMATION":
                    return "Renseignements facultatifs :";
                case "NAME_OPTIONAL":
                    return "Nom : (facultatif)";
                case "EMAIL_OPTIONAL":
                    return "Courriel : (facultatif)";
                case "PHONE_OPTIONAL":
                    return "Téléphone : (facultatif)";
                case "WHAT_WERE_YOU_DOING":
                    return "Que faisiez-vous lorsque l’erreur est survenue ? (facultatif)";
                case "APPLICATION_CLOSED_UNEXPECTEDLY":
                    // The line breaks are placed separately for each translation, so changing the
                    // wording means checking again where the text wraps.
                    return "L’application s’est fermée de façon involontaire.  Si vous souhaitez envoyer le rapport d’erreurs à Fendanex,\n cliquez sur le bouton « Envoyer » ci-dessous.   \n\nEn remplissant les champs facultatifs, vous nous aidez à mieux comprendre ce qui s’est produit et comment \ncorriger le problème.";
                case "SEND":
                    return "Envoyer...";
                case "CANCEL":
                    return "Annuler";
                case "CLICK_HERE_TO_VIEW":
                    return "Cliquez ici afin d'afficher les renseignements qui seront envoyés...";
                case "INFORMATION_THAT_WILL_BE_SENT":
                    return "Ceci correspond aux renseignements qui seront envoyés à Fendanex.";
                case "ERROR_REPORT_VIEWER":
                    return "Visualiseur de rapport d’erreurs";
                case "UNABLE_TO_CONNECT":
                    return "Impossible de se connecter à Fendanex.\nLe rapport sera sauvegardé et envoyé plus tard.\n\nCode de statut :  ";
                case "INVALID_EMAIL_ADDRESS":
                    return "Adresse courriel non valide.";
                case "ATTACH_ESTIMATE":
                    return "Joindre l’estimation";
                default:
                    return GetEnglishStr(name);
            }
        }

        /// <summary>
        /// Spanish counterpart of the French table, selected for es-MX only, with the same fallback
        /// to English for keys it does not list.
        /// </summary>
        private static string GetSpanishStr(string name)
        {
            switch (name)
            {
                case "FENDANEX_QUALITY_AGENT":
                    return "Agente de calidad de Fendanex";
                case "OPTIONAL_INFORMATION":
                    return "Información opcional:";
                case "NAME_OPTIONAL":
                    return "Nombre: (opcional)";
                case "EMAIL_OPTIONAL":
                    return "Dirección de correo electrónico: (opcional)";
                case "PHONE_OPTIONAL":
                    return "Teléfono: (opcional)";
                case "WHAT_WERE_YOU_DOING":
                    return "¿Qué estaba haciendo cuando se produjo el error? (opcional)";
                case "APPLICATION_CLOSED_UNEXPECTEDLY":
                    return "La aplicación se ha cerrado de forma inesperada. Si desea enviar un informe de errores a Fendanex, haga clic \nen el botón \"Enviar\" que se encuentra abajo. \n\nAl completar los campos opcionales nos ayudará a entender mejor el problema y la solución.";
                case "SEND":
                    return "Enviar...";
                case "CANCEL":
                    return "Cancelar";
                case "CLICK_HERE_TO_VIEW":
                    return "Haga clic aquí para ver la información que se enviará...";
                case "INFORMATION_THAT_WILL_BE_SENT":
                    return "Se enviará esta información a Fendanex.";
                case "ERROR_REPORT_VIEWER":
                    return "Visor del informe de errores";
                case "UNABLE_TO_CONNECT":
                    return "No se pudo establecer conexión con Fendanex.\nSe guardará el informe y se enviará posteriormente.\n\nCódigo de estado:  ";
                case "INVALID_EMAIL_ADDRESS":
                    return "Dirección de correo electrónico no válida.";
                case "ATTACH_ESTIMATE":
                    return "Adjuntar estimación";
                default:
                    return GetEnglishStr(name);
            }
        }

        /// <summary>
        /// Dutch table, selected for nl-NL only; like the others it defers unlisted keys to
        /// English.
        /// </summary>
        private static string GetDutchStr(string name)
        {
            switch (name)
            {
                case "FENDANEX_QUALITY_AGENT":
                    // The window title in this table is identical to the English text.
                    return "Fendanex Quality Agent";
                case "OPTIONAL_INFORMATION":
                    return "Optionele informatie:";
                case "NAME_OPTIONAL":
                    return "Naam: (optioneel)";
                case "EMAIL_OPTIONAL":
                    return "E-mail: (optioneel)";
                case "PHONE_OPTIONAL":
                    return "Telefoon: (optioneel)";
                case "WHAT_WERE_YOU_DOING":
                    return "Wat deed u toen de fout zich voordeed? (optioneel)";
                case "APPLICATION_CLOSED_UNEXPECTEDLY":
                    return "De toepassing is onverwacht afgesloten.  Indien u het foutrapport naar Fendanex wilt verzenden, klik dan op\n de knop \"Verzenden\" hieronder.\n\nDoor de optionele velden in te vullen, kunnen wij beter begrijpen wat er verkeerd is gegaan,\n en hoe we de fout kunnen corrigeren.";
                case "SEND":
                    return "Verzenden...";
                case "CANCEL":
                    return "Annuleren";
                case "CLICK_HERE_TO_VIEW":
                    return "Klik hier om de informatie te zien die wordt verzonden...";
                case "INFORMATION_THAT_WILL_BE_SENT":
                    return "Dit is de informatie die wordt verzonden naar Fendanex.";
                case "ERROR_REPORT_VIEWER":
                    return "Foutrapportweergave";
                case "UNABLE_TO_CONNECT":
                    return "Kan geen verbinding maken met Fendanex.\nHet rapport zal worden opgeslagen en later worden verzonden.\n\nStatuscode:  ";
                case "INVALID_EMAIL_ADDRESS":
                    return "E-mailadres is ongeldig.";
                case "ATTACH_ESTIMATE":
                    return "Taxatie bijvoegen";
                default:
                    return GetEnglishStr(name);
            }
        }
    }
}
