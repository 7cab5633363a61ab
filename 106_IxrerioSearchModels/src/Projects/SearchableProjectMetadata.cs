/*
 * Project metadata that also gives display names in six languages for its type, its status and its
 * name. Each getter calls a lookup that builds a new TranslationSet on every read, so results are
 * never shared, and edits to one do not affect later reads. The type and status lookups never
 * return null, because unknown values fall back to an "Unknown" set, but the profile-name lookup
 * can return null.
 */
using System;
using Ixrerio.Models.Contacts;
using Ixrerio.Models.Instances;
using Ixrerio.Models.Profiles;
using Ixrerio.Models.Projects;
using Ixrerio.Models.Users;
using Ixrerio.Search.Models.Helpers;
using Ixrerio.Search.Models.Profiles;

namespace Ixrerio.Search.Models.Projects
{
    public class SearchableProjectMetadata : ProjectMetadata
    {
        /// <summary>
        /// Computed from the current Type on every read, with no backing field, so a change to Type
        /// shows at once.
        /// </summary>
        public TranslationSet TypeName { get { return GetTypeName(Type); } }
        /// <summary>
        /// Works like TypeName but is driven by Status.
        /// </summary>
        public TranslationSet StatusName { get { return GetStatusName(Status); } }
        /// <summary>
        /// Passes this object's Name, the project name, to TranslatableProfileNames, so it returns
        /// a set only when Name is exactly "Carrier" or "Contractor" and returns null otherwise.
        /// </summary>
        public TranslationSet TranslatedProfileName { get { return TranslatableProfileNames.GetTranslationSet(Name); } }

        /// <summary>
        /// A switch over ProjectType with one case per known member and a default; out-of-range
        /// values, e.g. (ProjectType)99, take the default branch and get the same text as Unknown.
        /// </summary>
        private static TranslationSet GetTypeName(ProjectType type)
        {
            switch (type)
            {
                // Unknown and the default branch build identical sets, so changing one wording
                // means changing both.
                case ProjectType.Unknown:
                    return new TranslationSet
                           {
                               Nl = "Onbekend",
                               En = "Unknown",
                               Fr = "Inconnu",
                               De = "Unbekannt",
                               Pt = "Desconhecido",
                               Es = "Desconocido",
                           };
                // Standard is spelled the same in English, French and German and differs only in
                // Portuguese and Spanish.
                case ProjectType.Standard:
                    return new TranslationSet
                           {
                               Nl = "Standaard",
                               En = "Standard",
                               Fr = "Standard",
                               De = "Standard",
                               Pt = "Padrão",
                               Es = "Estándar",
                           };
                case ProjectType.Valuation:
                    return new TranslationSet
                           {
                               Nl = "Taxatie",
                               En = "Valuation",
                               Fr = "Évaluation",
                               De = "Bewertung",
                               Pt = "Avaliação",
                               Es = "Valoración",
                           };
                case ProjectType.WorkOrder:
                    return new TranslationSet
                           {
                               Nl = "Werkorder",
                               En = "Work Order",
                               Fr = "Bon de travail",
                               De = "Arbeitsauftrag",
                               Pt = "Ordem de serviço",
                               Es = "Orden de trabajo",
                           };
                // XactInfo keeps the Xact part unchanged in every language and translates only the
                // words around it.
                case ProjectType.XactInfo:
                    return new TranslationSet
                           {
                               Nl = "Xact-info",
                               En = "XactInfo",
                               Fr = "Infos Xact",
                               De = "Xact Info",
                               Pt = "Informações Xact",
                               Es = "Información de Xact",
                           };
                case ProjectType.PricingTask:
                    return new TranslationSet
                           {
                               Nl = "Taak prijsbepaling",
                               En = "Pricing Task",
                               Fr = "Tâche\u00A0de tarification",
                               De = "Preiskalkulationsaufgabe",
                               Pt = "Tarefa de preços",
                               Es = "Tarea de fijación de precios",
                           };
                // The Dutch entry reuses the English wording "360 Valuation".
                case ProjectType.Valuation360:
                    return new TranslationSet
                           {
                               Nl = "360 Valuation",
                               En = "360 Valuation",
                               Fr = "Évaluation 360",
                               De = "360 Bewertung",
                               Pt = "Avaliação 360",
                               Es = "Valoración 360",
                           };
                // FEMA stays unchanged in every language, and the German entry uses the English
                // word "Flood".
                case ProjectType.FemaFlood:
                    return new TranslationSet
                           {
                               Nl = "FEMA Overstroming",
                               En = "FEMA Flood",
                               Fr = "Inondation FEMA",
                               De = "FEMA Flood",
                               Pt = "Inundação FEMA",
                               Es = "Inundación FEMA",
                           };
                // Fallback for any ProjectType value that has no case of its own.
                default:
                    return new TranslationSet
                           {
                               Nl = "Onbekend",
                               En = "Unknown",
                               Fr = "Inconnu",
                               De = "Unbekannt",
                               Pt = "Desconhecido",
                               Es = "Desconocido",
                           };
            }
        }

        /// <summary>
        /// Follows the same pattern as GetTypeName for ProjectStatus: one case per named member and
        /// a default that returns "Unknown", so the result is never null.
        /// </summary>
        private static TranslationSet GetStatusName(ProjectStatus status)
        {
            switch (status)
            {
                // Each status case builds its set inline on a single line, always filling the
                // languages in the order Nl, En, Fr, De, Pt, Es.
                case ProjectStatus.New: return new TranslationSet { Nl = "Nieuw", En = "New", Fr = "Nouveau", De = "Neu", Pt = "Novo", Es = "Nuevo" };
                case ProjectStatus.InProgress: return new TranslationSet { Nl = "Bezig", En = "In Progress", Fr = "En cours", De = "In Bearbeitung", Pt = "Em andamento", Es = "En curso" };
                case ProjectStatus.Pended: return new TranslationSet { Nl = "In behandeling", En = "Pended", Fr = "À venir", De = "Ausstehend", Pt = "Pendente", Es = "Pendiente" };
                case ProjectStatus.Completed: return new TranslationSet { Nl = "Voltooid", En = "Completed", Fr = "Terminé", De = "Abgeschlossen", Pt = "Concluído", Es = "Finalizado" };
                case ProjectStatus.Assigned: return new TranslationSet { Nl = "Toegewezen", En = "Assigned", Fr = "Attribué", De = "Zugeordnet", Pt = "Atribuído", Es = "Asignado" };
                case ProjectStatus.Reassigned: return new TranslationSet { Nl = "Opnieuw toegewezen", En = "Reassigned", Fr = "Réaffecté", De = "Neu zugeordnet", Pt = "Reatribuído", Es = "Reasignado" };
                case ProjectStatus.Downloaded: return new TranslationSet { Nl = "Gedownload", En = "Downloaded", Fr = "Téléchargé", De = "Heruntergeladen", Pt = "Baixado", Es = "Descargado" };
                case ProjectStatus.Uploaded: return new TranslationSet { Nl = "Geüpload", En = "Uploaded", Fr = "Téléchargé", De = "Hochgeladen", Pt = "Carregado", Es = "Cargado" };
                case ProjectStatus.NoStatus: return new TranslationSet { Nl = "Geen status", En = "No Status", Fr = "Pas de statut", De = "Kein Status", Pt = "Sem status", Es = "Sin estado" };
                case ProjectStatus.CheckedOut: return new TranslationSet { Nl = "Uitgecheckt", En = "Checked Out", Fr = "Vérifier", De = "Geprüft", Pt = "Check out", Es = "Desprotegido" };
                // ADMDL has no translation: every language gets the same abbreviation, in capitals
                // only for English.
                case ProjectStatus.ADMDL: return new TranslationSet { Nl = "Admdl", En = "ADMDL", Fr = "Admdl", De = "Admdl", Pt = "Admdl", Es = "Admdl" };
                case ProjectStatus.ReassignedInProgress: return new TranslationSet { Nl = "Bezig met opnieuw toewijzen", En = "Reassigned in Progress", Fr = "Réaffectation en cours", De = "Neuzuordnung läuft", Pt = "Reatribuído em andamento", Es = "Reasignación en curso" };
                // XScope is kept untranslated in every language.
                case ProjectStatus.XScopeInProgess: return new TranslationSet { Nl = "XScope bezig", En = "XScope in Progress", Fr = "XScope en cours", De = "XScope läuft", Pt = "XScope em andamento", Es = "XScope en curso" };
                case ProjectStatus.Closed: return new TranslationSet { Nl = "Gesloten", En = "Closed", Fr = "Fermé", De = "Geschlossen", Pt = "Encerrada", Es = "Cerrado" };
                case ProjectStatus.Review: return new TranslationSet { Nl = "Revisie", En = "Review", Fr = "Vérification", De = "Prüfung", Pt = "Revisão", Es = "Analizar" };
                // LockBroken and LockBrokenAndNotFound are shown as an ownership change rather
                // than by their member names, and the second adds "Not Found" in each language.
                case ProjectStatus.LockBroken: return new TranslationSet { Nl = "Eigendom gewijzigd", En = "Ownership Changed", Fr = "Propriété modifiée", De = "Besitz geändert", Pt = "Propriedade alterada", Es = "Propiedad cambiada" };
                case ProjectStatus.LockBrokenAndNotFound: return new TranslationSet { Nl = "Eigendom gewijzigd - Niet gevonden", En = "Ownership Changed - Not Found", Fr = "Propriété modifiée - Non trouvé", De = "Besitz geändert - Nicht gefunden", Pt = "Propriedade alterada - não encontrada", Es = "Propiedad cambiada - No encontrada" };
                case ProjectStatus.Count: return new TranslationSet { Nl = "Aantal", En = "Count", Fr = "Nombre", De = "Anzahl", Pt = "Contagem", Es = "Recuento" };
                // Any status without its own case, e.g. (ProjectStatus)99, gets the same "Unknown"
                // set that GetTypeName uses.
                default: return new TranslationSet { Nl = "Onbekend", En = "Unknown", Fr = "Inconnu", De = "Unbekannt", Pt = "Desconhecido", Es = "Desconocido" };
            }
        }
    }

}
