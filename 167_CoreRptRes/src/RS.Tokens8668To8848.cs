using System;
using Core.Sys;


// TOKENS START

namespace Core.Rpt.Res
{
	public static partial class RS
	{
		    
		/// <summary> 
		/// Résultats 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8668
		{ 
			// The literal passed to RC.GetStr is the catalogue key and matches the property name.
			// Renaming the property does not change the lookup, but editing the literal points the
			// property at a different entry.
			get { return RC.GetStr("RES_TOK_8668"); } 
		}


		    
		/// <summary> 
		/// Tous les paramètres doivent être renseignés pour exécuter un spool 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8669
		{ 
			// Every read runs a fresh RC.GetStr call, since nothing is stored in this class.
			// Callers that read a property in a loop pay for the lookup each time.
			get { return RC.GetStr("RES_TOK_8669"); } 
		}


		    
		/// <summary> 
		/// Client 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_867
		{ 
			// Properties are ordered by comparing their keys as text, not as numbers, which puts
			// 867 between 8669 and 8670. A new key fits in by the same text order.
			get { return RC.GetStr("RES_TOK_867"); } 
		}


		    
		/// <summary> 
		/// Relance échouée pour {0} 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8670
		{ 
			// The documented text carries a {0} slot, so it is meant to go through string.Format
			// with one argument. Used raw, the braces would show as literal text.
			get { return RC.GetStr("RES_TOK_8670"); } 
		}


		    
		/// <summary> 
		/// Relance échouée 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8671
		{ 
			// This is the variant without a slot, to go with RES_TOK_8670. Passing it to
			// string.Format is harmless because it contains no braces.
			get { return RC.GetStr("RES_TOK_8671"); } 
		}


		    
		/// <summary> 
		/// Validez votre document avant d'exécuter l'opération 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8672
		{ 
			get { return RC.GetStr("RES_TOK_8672"); } 
		}


		    
		/// <summary> 
		/// Codes 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8673
		{ 
			get { return RC.GetStr("RES_TOK_8673"); } 
		}


		    
		/// <summary> 
		/// Modèle 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8674
		{ 
			get { return RC.GetStr("RES_TOK_8674"); } 
		}


		    
		/// <summary> 
		/// Format 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8675
		{ 
			// The [NotNull] attribute is a declaration for analysis tools. The getter adds no
			// check of its own on the value RC.GetStr returns.
			get { return RC.GetStr("RES_TOK_8675"); } 
		}


		    
		/// <summary> 
		/// Compression 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8676
		{ 
			get { return RC.GetStr("RES_TOK_8676"); } 
		}


		    
		/// <summary> 
		/// Tout 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8677
		{ 
			get { return RC.GetStr("RES_TOK_8677"); } 
		}


		    
		/// <summary> 
		/// Page 1 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8678
		{ 
			// The documented text contains a digit, but it is fixed text and not a format slot.
			get { return RC.GetStr("RES_TOK_8678"); } 
		}


		    
		/// <summary> 
		/// Nombre de copie 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8679
		{ 
			get { return RC.GetStr("RES_TOK_8679"); } 
		}


		    
		/// <summary> 
		/// Collationner 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_868
		{ 
			get { return RC.GetStr("RES_TOK_868"); } 
		}


		    
		/// <summary> 
		/// Sens 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8680
		{ 
			get { return RC.GetStr("RES_TOK_8680"); } 
		}


		    
		/// <summary> 
		/// Recto 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8681
		{ 
			get { return RC.GetStr("RES_TOK_8681"); } 
		}


		    
		/// <summary> 
		/// Recto-verso 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8682
		{ 
			get { return RC.GetStr("RES_TOK_8682"); } 
		}


		    
		/// <summary> 
		/// TYPE_VILLE 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8683
		{ 
			// The documented value looks like an identifier, not prose. Code that compares against
			// it would break if the catalogue entry were translated.
			get { return RC.GetStr("RES_TOK_8683"); } 
		}


		    
		/// <summary> 
		/// Titre 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8684
		{ 
			get { return RC.GetStr("RES_TOK_8684"); } 
		}


		    
		/// <summary> 
		/// unknown language 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8685
		{ 
			// The documented text is in English while its neighbours are French. That text comes
			// from the catalogue entry, not from this class.
			get { return RC.GetStr("RES_TOK_8685"); } 
		}


		    
		/// <summary> 
		/// Mail 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8686
		{ 
			get { return RC.GetStr("RES_TOK_8686"); } 
		}


		    
		/// <summary> 
		/// Mail du document 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8687
		{ 
			get { return RC.GetStr("RES_TOK_8687"); } 
		}


		    
		/// <summary> 
		/// Impression des bons de livraison 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8688
		{ 
			get { return RC.GetStr("RES_TOK_8688"); } 
		}


		    
		/// <summary> 
		/// Relance la plus haute 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8689
		{ 
			get { return RC.GetStr("RES_TOK_8689"); } 
		}


		    
		/// <summary> 
		/// lang detected 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_869
		{ 
			get { return RC.GetStr("RES_TOK_869"); } 
		}


		    
		/// <summary> 
		/// CivilityFirstname 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8690
		{ 
			// The documented value is an identifier-style word. Treat it like RES_TOK_8683 when
			// translating.
			get { return RC.GetStr("RES_TOK_8690"); } 
		}


		    
		/// <summary> 
		/// Filigrane 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8691
		{ 
			get { return RC.GetStr("RES_TOK_8691"); } 
		}


		    
		/// <summary> 
		/// Police du filigrane 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8692
		{ 
			get { return RC.GetStr("RES_TOK_8692"); } 
		}


		    
		/// <summary> 
		/// Confirmer 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8693
		{ 
			get { return RC.GetStr("RES_TOK_8693"); } 
		}


		    
		/// <summary> 
		/// Imprimé le : 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8694
		{ 
			get { return RC.GetStr("RES_TOK_8694"); } 
		}


		    
		/// <summary> 
		/// ADMIN 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8695
		{ 
			// The documented value is upper-case and identifier-like. Any code that matches on it
			// depends on the catalogue keeping that exact text.
			get { return RC.GetStr("RES_TOK_8695"); } 
		}


		    
		/// <summary> 
		/// DEFAULT 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8696
		{ 
			// The documented value is identifier-like, like RES_TOK_8695.
			get { return RC.GetStr("RES_TOK_8696"); } 
		}


		    
		/// <summary> 
		/// Editer 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8697
		{ 
			get { return RC.GetStr("RES_TOK_8697"); } 
		}


		    
		/// <summary> 
		/// Informations 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8698
		{ 
			get { return RC.GetStr("RES_TOK_8698"); } 
		}


		    
		/// <summary> 
		/// Origine : 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8699
		{ 
			get { return RC.GetStr("RES_TOK_8699"); } 
		}


		    
		/// <summary> 
		/// Impression 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_87
		{ 
			// The key has only two digits, so in text order it falls after every 86xx key and
			// before 870.
			get { return RC.GetStr("RES_TOK_87"); } 
		}


		    
		/// <summary> 
		/// Paysage 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_870
		{ 
			get { return RC.GetStr("RES_TOK_870"); } 
		}


		    
		/// <summary> 
		/// Aucun document associé à cet objet 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8700
		{ 
			get { return RC.GetStr("RES_TOK_8700"); } 
		}


		    
		/// <summary> 
		/// Récepteur 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8701
		{ 
			get { return RC.GetStr("RES_TOK_8701"); } 
		}


		    
		/// <summary> 
		/// Document 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8702
		{ 
			get { return RC.GetStr("RES_TOK_8702"); } 
		}


		    
		/// <summary> 
		/// Dans un fichier 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8703
		{ 
			get { return RC.GetStr("RES_TOK_8703"); } 
		}


		    
		/// <summary> 
		/// Annuler 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8704
		{ 
			get { return RC.GetStr("RES_TOK_8704"); } 
		}


		    
		/// <summary> 
		/// Aucune langue de générée 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8705
		{ 
			get { return RC.GetStr("RES_TOK_8705"); } 
		}


		    
		/// <summary> 
		/// {0}\\{1}.{2} n'a pas été trouvé. 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8706
		{ 
			// Three placeholders are documented here, so a caller would pass three arguments to
			// string.Format. With fewer arguments, String.Format throws a FormatException rather
			// than leaving a slot blank.
			get { return RC.GetStr("RES_TOK_8706"); } 
		}


		    
		/// <summary> 
		/// Le générateur externe n'a pas fonctionné 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8707
		{ 
			get { return RC.GetStr("RES_TOK_8707"); } 
		}


		    
		/// <summary> 
		/// Le fichier {0} n'a pas été généré. 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8708
		{ 
			// The documented text has one {0} slot for the file name. Format it with one argument
			// before showing it.
			get { return RC.GetStr("RES_TOK_8708"); } 
		}


		    
		/// <summary> 
		/// Le fichier n'a pas été généré 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8709
		{ 
			get { return RC.GetStr("RES_TOK_8709"); } 
		}


		    
		/// <summary> 
		/// Envoyer 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_871
		{ 
			get { return RC.GetStr("RES_TOK_871"); } 
		}


		    
		/// <summary> 
		/// Généré      : 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8710
		{ 
			// The documented text pads the label with spaces before the colon, as do the following
			// labels. Keeping that padding in the catalogue keeps these labels lined up when
			// printed one under another.
			get { return RC.GetStr("RES_TOK_8710"); } 
		}


		    
		/// <summary> 
		/// Document     : 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8711
		{ 
			get { return RC.GetStr("RES_TOK_8711"); } 
		}


		    
		/// <summary> 
		/// Modèle       : 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8712
		{ 
			get { return RC.GetStr("RES_TOK_8712"); } 
		}


		    
		/// <summary> 
		/// Fichier      : 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8713
		{ 
			get { return RC.GetStr("RES_TOK_8713"); } 
		}


		    
		/// <summary> 
		/// Utilisateur : 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8714
		{ 
			get { return RC.GetStr("RES_TOK_8714"); } 
		}


		    
		/// <summary> 
		/// Lieu        : 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8715
		{ 
			get { return RC.GetStr("RES_TOK_8715"); } 
		}


		    
		/// <summary> 
		/// Source      : 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8716
		{ 
			get { return RC.GetStr("RES_TOK_8716"); } 
		}


		    
		/// <summary> 
		/// Durée       : 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8717
		{ 
			get { return RC.GetStr("RES_TOK_8717"); } 
		}


		    
		/// <summary> 
		/// Avec succès 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8718
		{ 
			get { return RC.GetStr("RES_TOK_8718"); } 
		}


		    
		/// <summary> 
		/// Echec       : 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8719
		{ 
			// The padding in the documented text matches the other labels in this group. The text
			// ends with a colon, so a value is expected to follow it.
			get { return RC.GetStr("RES_TOK_8719"); } 
		}


		    
		/// <summary> 
		/// Action 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_872
		{ 
			get { return RC.GetStr("RES_TOK_872"); } 
		}


		    
		/// <summary> 
		/// Liste 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8720
		{ 
			get { return RC.GetStr("RES_TOK_8720"); } 
		}


		    
		/// <summary> 
		/// Le nom du filigrane ne doit pas être renseigné 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8721
		{ 
			get { return RC.GetStr("RES_TOK_8721"); } 
		}


		    
		/// <summary> 
		/// {0} n'est pas un nom de filigrane valide 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8722
		{ 
			// The documented text takes one argument in {0}, the rejected name.
			get { return RC.GetStr("RES_TOK_8722"); } 
		}


		    
		/// <summary> 
		/// {0} n'est pas une police de caractère installé sur votre système. Utilisation d'Arial à la place. 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8723
		{ 
			// The documented text takes one argument in {0}. The fallback it mentions is only
			// wording here; this getter does no font handling.
			get { return RC.GetStr("RES_TOK_8723"); } 
		}


		    
		/// <summary> 
		/// Filigrane 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8724
		{ 
			// This has the same documented text as RES_TOK_8691, but it is a separate key.
			// Changing one entry does not change the other.
			get { return RC.GetStr("RES_TOK_8724"); } 
		}


		    
		/// <summary> 
		/// Cliché 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8725
		{ 
			get { return RC.GetStr("RES_TOK_8725"); } 
		}


		    
		/// <summary> 
		/// Valide 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8726
		{ 
			get { return RC.GetStr("RES_TOK_8726"); } 
		}


		    
		/// <summary> 
		/// Globalement 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8727
		{ 
			get { return RC.GetStr("RES_TOK_8727"); } 
		}


		    
		/// <summary> 
		/// Veuillez sélectionner le contact 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8728
		{ 
			get { return RC.GetStr("RES_TOK_8728"); } 
		}


		    
		/// <summary> 
		/// --- AUCUNE SELECTION --- 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8729
		{ 
			get { return RC.GetStr("RES_TOK_8729"); } 
		}


		    
		/// <summary> 
		/// Modifier 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_873
		{ 
			get { return RC.GetStr("RES_TOK_873"); } 
		}


		    
		/// <summary> 
		/// Description 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8730
		{ 
			get { return RC.GetStr("RES_TOK_8730"); } 
		}


		    
		/// <summary> 
		/// Aucun modèle existant 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8731
		{ 
			get { return RC.GetStr("RES_TOK_8731"); } 
		}


		    
		/// <summary> 
		/// Cet objet n'apparait sur aucune relance 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8732
		{ 
			get { return RC.GetStr("RES_TOK_8732"); } 
		}


		    
		/// <summary> 
		/// Fichier 
		/// </summary>
		[NotNull]	
		public static string RES_TOK_8733
		{ 
			get { return RC.GetStr("RES_TOK_8733"); } 
		}


		    
		/// <summary> 
		/// La date d'expédition a changée dans votre document. Voulez-vous l'actualiser ? 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8734
		{ 
			get { return RC.GetStr("RES_TOK_8734"); } 
		}


		    
		/// <summary> 
		/// Le modèle « {0} » a bien été supprimé 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8735
		{ 
			// The documented text takes one argument in {0}, placed inside French quotation marks.
			get { return RC.GetStr("RES_TOK_8735"); } 
		}


		    
		/// <summary> 
		/// Etiquettes 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8736
		{ 
			get { return RC.GetStr("RES_TOK_8736"); } 
		}


		    
		/// <summary> 
		/// Selectionner un modèle 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8737
		{ 
			get { return RC.GetStr("RES_TOK_8737"); } 
		}


		    
		/// <summary> 
		/// Veuillez indiquer le sens de la mise en page 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8738
		{ 
			get { return RC.GetStr("RES_TOK_8738"); } 
		}


		    
		/// <summary> 
		/// Veuillez indiquer le type de compression 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8739
		{ 
			get { return RC.GetStr("RES_TOK_8739"); } 
		}


		    
		/// <summary> 
		/// Identifiant 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_874
		{ 
			get { return RC.GetStr("RES_TOK_874"); } 
		}


		    
		/// <summary> 
		/// Nom 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8740
		{ 
			get { return RC.GetStr("RES_TOK_8740"); } 
		}


		    
		/// <summary> 
		/// Le modèle de document a bien été crée 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8741
		{ 
			get { return RC.GetStr("RES_TOK_8741"); } 
		}


		    
		/// <summary> 
		/// Voulez vous remplacer le modèle « {0} »? 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8742
		{ 
			// The documented text takes one argument in {0}.
			get { return RC.GetStr("RES_TOK_8742"); } 
		}


		    
		/// <summary> 
		/// Créée le 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8743
		{ 
			get { return RC.GetStr("RES_TOK_8743"); } 
		}


		    
		/// <summary> 
		/// Nom du modèle 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8744
		{ 
			get { return RC.GetStr("RES_TOK_8744"); } 
		}


		    
		/// <summary> 
		/// Créée par 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8745
		{ 
			get { return RC.GetStr("RES_TOK_8745"); } 
		}


		    
		/// <summary> 
		/// Un modèle existe déjà sous ce nom 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8746
		{ 
			get { return RC.GetStr("RES_TOK_8746"); } 
		}


		    
		/// <summary> 
		/// Modifié le 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8747
		{ 
			get { return RC.GetStr("RES_TOK_8747"); } 
		}


		    
		/// <summary> 
		/// Supprimer le modèle 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8748
		{ 
			get { return RC.GetStr("RES_TOK_8748"); } 
		}


		    
		/// <summary> 
		/// Voulez vous supprimer le modèle « {0} »? 
		/// </summary>
		[NotNull]	
		public static string RES_TOK_8749
		{ 
			// The documented text takes one argument in {0}.
			get { return RC.GetStr("RES_TOK_8749"); } 
		}


		    
		/// <summary> 
		/// Supprimer 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_875
		{ 
			get { return RC.GetStr("RES_TOK_875"); } 
		}


		    
		/// <summary> 
		/// systèmes 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8750
		{ 
			get { return RC.GetStr("RES_TOK_8750"); } 
		}


		    
		/// <summary> 
		/// Utilisateur 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8751
		{ 
			get { return RC.GetStr("RES_TOK_8751"); } 
		}


		    
		/// <summary> 
		/// Textuel 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8752
		{ 
			get { return RC.GetStr("RES_TOK_8752"); } 
		}


		    
		/// <summary> 
		/// Visuel 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8753
		{ 
			get { return RC.GetStr("RES_TOK_8753"); } 
		}


		    
		/// <summary> 
		/// Emplacement 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8754
		{ 
			get { return RC.GetStr("RES_TOK_8754"); } 
		}


		    
		/// <summary> 
		/// Paramètres disponibles 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8755
		{ 
			get { return RC.GetStr("RES_TOK_8755"); } 
		}


		    
		/// <summary> 
		/// Paramètres disponible pour 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8756
		{ 
			// The documented text ends without a noun, so callers are expected to append one after
			// it.
			get { return RC.GetStr("RES_TOK_8756"); } 
		}


		    
		/// <summary> 
		/// Types 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8757
		{ 
			get { return RC.GetStr("RES_TOK_8757"); } 
		}


		    
		/// <summary> 
		/// Echelle 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8758
		{ 
			get { return RC.GetStr("RES_TOK_8758"); } 
		}


		    
		/// <summary> 
		/// Vous devez saisir une description 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8759
		{ 
			get { return RC.GetStr("RES_TOK_8759"); } 
		}


		    
		/// <summary> 
		/// Nom 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_876
		{ 
			// This has the same documented text as RES_TOK_8740, but it is looked up separately,
			// so the two can differ per language.
			get { return RC.GetStr("RES_TOK_876"); } 
		}


		    
		/// <summary> 
		/// Le paramètre recherché n'est pas connu par le système 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8760
		{ 
			get { return RC.GetStr("RES_TOK_8760"); } 
		}


		    
		/// <summary> 
		/// Modèle 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8761
		{ 
			// This has the same documented text as RES_TOK_8674 and is still a distinct catalogue
			// key.
			get { return RC.GetStr("RES_TOK_8761"); } 
		}


		    
		/// <summary> 
		/// Document 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8762
		{ 
			// This has the same documented text as RES_TOK_8702 and is still a distinct catalogue
			// key.
			get { return RC.GetStr("RES_TOK_8762"); } 
		}


		    
		/// <summary> 
		/// Multiple 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8763
		{ 
			get { return RC.GetStr("RES_TOK_8763"); } 
		}


		    
		/// <summary> 
		/// Défaut 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8764
		{ 
			get { return RC.GetStr("RES_TOK_8764"); } 
		}


		    
		/// <summary> 
		/// Aucun document en cours d'édition 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8765
		{ 
			get { return RC.GetStr("RES_TOK_8765"); } 
		}


		    
		/// <summary> 
		/// Un modèle est nécessaire 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8766
		{ 
			get { return RC.GetStr("RES_TOK_8766"); } 
		}


		    
		/// <summary> 
		/// Etat 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8767
		{ 
			get { return RC.GetStr("RES_TOK_8767"); } 
		}


		    
		/// <summary> 
		/// Sélectionnez un modèle. 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8768
		{ 
			get { return RC.GetStr("RES_TOK_8768"); } 
		}


		    
		/// <summary> 
		/// Sélectionnez un format. 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8769
		{ 
			get { return RC.GetStr("RES_TOK_8769"); } 
		}


		    
		/// <summary> 
		/// SIRET 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_877
		{ 
			get { return RC.GetStr("RES_TOK_877"); } 
		}


		    
		/// <summary> 
		/// Validez votre ébauche avant d'exécuter l'opération. 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8770
		{ 
			get { return RC.GetStr("RES_TOK_8770"); } 
		}


		    
		/// <summary> 
		/// Afin de poursuivre l'ouverture du document <br/> Veuillez sélectionner les paramètres à <br/> appliquer dans le cadre {0} 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8771
		{ 
			// The documented text has HTML-style line breaks and a {0} slot. It would need a host
			// that renders markup and a format call with one argument; a plain label would show
			// the tags as literal text.
			get { return RC.GetStr("RES_TOK_8771"); } 
		}


		    
		/// <summary> 
		/// Paramètres requis 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8772
		{ 
			get { return RC.GetStr("RES_TOK_8772"); } 
		}


		    
		/// <summary> 
		/// Le type de document sélectionné n'est pas géré par le système 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8773
		{ 
			get { return RC.GetStr("RES_TOK_8773"); } 
		}


		    
		/// <summary> 
		/// Coordonnées des documents 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8774
		{ 
			get { return RC.GetStr("RES_TOK_8774"); } 
		}


		    
		/// <summary> 
		/// Coordonnées 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8775
		{ 
			get { return RC.GetStr("RES_TOK_8775"); } 
		}


		    
		/// <summary> 
		/// Auto-signature de la demande 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8776
		{ 
			get { return RC.GetStr("RES_TOK_8776"); } 
		}


		    
		/// <summary> 
		/// Voulez-vous signer cette demande ? 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8777
		{ 
			get { return RC.GetStr("RES_TOK_8777"); } 
		}


		    
		/// <summary> 
		/// LOCK 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8778
		{ 
			// The documented value is an upper-case code. Its text must stay as it is wherever it
			// is used for matching.
			get { return RC.GetStr("RES_TOK_8778"); } 
		}


		    
		/// <summary> 
		/// Lot 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8779
		{ 
			get { return RC.GetStr("RES_TOK_8779"); } 
		}


		    
		/// <summary> 
		/// Fonctions diverses d'impression 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_878
		{ 
			get { return RC.GetStr("RES_TOK_878"); } 
		}


		    
		/// <summary> 
		/// RAPP 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8780
		{ 
			// The documented value is an upper-case code, like RES_TOK_8778.
			get { return RC.GetStr("RES_TOK_8780"); } 
		}


		    
		/// <summary> 
		/// FAC 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8781
		{ 
			// The documented value is an upper-case code, like RES_TOK_8778.
			get { return RC.GetStr("RES_TOK_8781"); } 
		}


		    
		/// <summary> 
		/// AVOIR 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8782
		{ 
			// The documented value is an upper-case code, like RES_TOK_8778.
			get { return RC.GetStr("RES_TOK_8782"); } 
		}


		    
		/// <summary> 
		/// exported 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8783
		{ 
			get { return RC.GetStr("RES_TOK_8783"); } 
		}


		    
		/// <summary> 
		/// imported 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8784
		{ 
			get { return RC.GetStr("RES_TOK_8784"); } 
		}


		    
		/// <summary> 
		/// Visualiser 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8785
		{ 
			get { return RC.GetStr("RES_TOK_8785"); } 
		}


		    
		/// <summary> 
		/// Le style de recherche n'est pas géré par le système 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8786
		{ 
			get { return RC.GetStr("RES_TOK_8786"); } 
		}


		    
		/// <summary> 
		/// Le style de recherche « {0} » a bien été supprimé 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8787
		{ 
			// This key and the next have the same documented text. They remain separate catalogue
			// entries, so each can be translated on its own and neither should be merged away.
			get { return RC.GetStr("RES_TOK_8787"); } 
		}


		    
		/// <summary> 
		/// Le style de recherche « {0} » a bien été supprimé 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8788
		{ 
			// This has the same documented text as the previous key, but it is looked up under its
			// own name.
			get { return RC.GetStr("RES_TOK_8788"); } 
		}


		    
		/// <summary> 
		/// Voulez vous supprimer le style de recherche « {0} »? 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8789
		{ 
			// The documented text takes one argument in {0}.
			get { return RC.GetStr("RES_TOK_8789"); } 
		}


		    
		/// <summary> 
		/// Forme juridique 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_879
		{ 
			get { return RC.GetStr("RES_TOK_879"); } 
		}


		    
		/// <summary> 
		/// LIST 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8790
		{ 
			// The documented value is an upper-case code, like RES_TOK_8778.
			get { return RC.GetStr("RES_TOK_8790"); } 
		}


		    
		/// <summary> 
		/// Email 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8791
		{ 
			// This has the same documented text as RES_TOK_882 and is still a distinct catalogue
			// key.
			get { return RC.GetStr("RES_TOK_8791"); } 
		}


		    
		/// <summary> 
		/// Rechercher un modèle documentaire 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8792
		{ 
			get { return RC.GetStr("RES_TOK_8792"); } 
		}


		    
		/// <summary> 
		/// Description 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8793
		{ 
			// This has the same documented text as RES_TOK_8730 and is still a distinct catalogue
			// key.
			get { return RC.GetStr("RES_TOK_8793"); } 
		}


		    
		/// <summary> 
		/// Style de recherche 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8794
		{ 
			get { return RC.GetStr("RES_TOK_8794"); } 
		}


		    
		/// <summary> 
		/// Le style de recherche doit être spécifier 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8795
		{ 
			get { return RC.GetStr("RES_TOK_8795"); } 
		}


		    
		/// <summary> 
		/// Voulez vous remplacer le style de recherche « {0} »? 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8796
		{ 
			// The documented text takes one argument in {0}.
			get { return RC.GetStr("RES_TOK_8796"); } 
		}


		    
		/// <summary> 
		/// Modifié le 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8797
		{ 
			// This has the same documented text as RES_TOK_8747 and is still a distinct catalogue
			// key.
			get { return RC.GetStr("RES_TOK_8797"); } 
		}


		    
		/// <summary> 
		/// Type MIME 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8798
		{ 
			get { return RC.GetStr("RES_TOK_8798"); } 
		}


		    
		/// <summary> 
		/// Déclencheur 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8799
		{ 
			get { return RC.GetStr("RES_TOK_8799"); } 
		}


		    
		/// <summary> 
		/// Normal 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_88
		{ 
			// The key has two digits and sorts after all 87xx keys in text order.
			get { return RC.GetStr("RES_TOK_88"); } 
		}


		    
		/// <summary> 
		/// Sujet 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_880
		{ 
			get { return RC.GetStr("RES_TOK_880"); } 
		}


		    
		/// <summary> 
		/// Le document « {0} » a été détecté physiquement 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8800
		{ 
			// The documented text takes one argument in {0}.
			get { return RC.GetStr("RES_TOK_8800"); } 
		}


		    
		/// <summary> 
		/// Le document « {0} » a bien été supprimé 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8801
		{ 
			// The documented text takes one argument in {0}.
			get { return RC.GetStr("RES_TOK_8801"); } 
		}


		    
		/// <summary> 
		/// Extension connue 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8802
		{ 
			get { return RC.GetStr("RES_TOK_8802"); } 
		}


		    
		/// <summary> 
		/// Voulez vous supprimer le document « {0} » physiquement? 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8803
		{ 
			// The documented text takes one argument in {0}.
			get { return RC.GetStr("RES_TOK_8803"); } 
		}


		    
		/// <summary> 
		/// Le document doit être enregistré pour entrer en modification 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8804
		{ 
			get { return RC.GetStr("RES_TOK_8804"); } 
		}


		    
		/// <summary> 
		/// Vous ne pouvez pas rechercher vos documents par leur date d'expédition s'ils n'ont pas été imprimés 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8805
		{ 
			get { return RC.GetStr("RES_TOK_8805"); } 
		}


		    
		/// <summary> 
		/// Le leader n'est pas correctement renseigné 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8806
		{ 
			get { return RC.GetStr("RES_TOK_8806"); } 
		}


		    
		/// <summary> 
		/// Expédition 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8807
		{ 
			get { return RC.GetStr("RES_TOK_8807"); } 
		}


		    
		/// <summary> 
		/// Aucune sélection dans la liste déroulante 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8808
		{ 
			get { return RC.GetStr("RES_TOK_8808"); } 
		}


		    
		/// <summary> 
		/// Envoyé par 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8809
		{ 
			get { return RC.GetStr("RES_TOK_8809"); } 
		}


		    
		/// <summary> 
		/// Relance 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_881
		{ 
			get { return RC.GetStr("RES_TOK_881"); } 
		}


		    
		/// <summary> 
		/// Veuillez sélectionner un statu 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8810
		{ 
			get { return RC.GetStr("RES_TOK_8810"); } 
		}


		    
		/// <summary> 
		/// {0} caractères au maximum 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8811
		{ 
			// The documented text puts a number into {0}. For example, formatting with 50 yields a
			// "50 ..." limit message.
			get { return RC.GetStr("RES_TOK_8811"); } 
		}


		    
		/// <summary> 
		/// Envoi par mail 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8812
		{ 
			get { return RC.GetStr("RES_TOK_8812"); } 
		}


		    
		/// <summary> 
		/// Envoi par fax 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8813
		{ 
			get { return RC.GetStr("RES_TOK_8813"); } 
		}


		    
		/// <summary> 
		/// Veuillez renseigner les champs obligatoires 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8814
		{ 
			get { return RC.GetStr("RES_TOK_8814"); } 
		}


		    
		/// <summary> 
		/// Numéro de télécopie incorrect 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8815
		{ 
			get { return RC.GetStr("RES_TOK_8815"); } 
		}


		    
		/// <summary> 
		/// Erreur lors de l'envoi du mail {0} 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8816
		{ 
			// The documented text takes one argument in {0}. RES_TOK_8817 is the variant without a
			// slot.
			get { return RC.GetStr("RES_TOK_8816"); } 
		}


		    
		/// <summary> 
		/// Erreur lors de l'envoi du mail 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8817
		{ 
			get { return RC.GetStr("RES_TOK_8817"); } 
		}


		    
		/// <summary> 
		/// Appliquer un second envoi? 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8818
		{ 
			get { return RC.GetStr("RES_TOK_8818"); } 
		}


		    
		/// <summary> 
		/// Ouvert le 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8819
		{ 
			get { return RC.GetStr("RES_TOK_8819"); } 
		}


		    
		/// <summary> 
		/// Email 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_882
		{ 
			get { return RC.GetStr("RES_TOK_882"); } 
		}


		    
		/// <summary> 
		/// Impossible d'enregistrer l'enveloppe. Vous ne pouvez pas coller ce document dans son propre entête 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8820
		{ 
			get { return RC.GetStr("RES_TOK_8820"); } 
		}


		    
		/// <summary> 
		/// Envoi par mail 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8821
		{ 
			// This has the same documented text as RES_TOK_8812 and is still a distinct catalogue
			// key.
			get { return RC.GetStr("RES_TOK_8821"); } 
		}


		    
		/// <summary> 
		/// Reçu le 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8822
		{ 
			get { return RC.GetStr("RES_TOK_8822"); } 
		}


		    
		/// <summary> 
		/// Le fichier n'existe pas 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8823
		{ 
			get { return RC.GetStr("RES_TOK_8823"); } 
		}


		    
		/// <summary> 
		/// RS return an empty directory 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8824
		{ 
			// The documented text names RS itself, but the getter only returns the catalogue text
			// and checks nothing.
			get { return RC.GetStr("RES_TOK_8824"); } 
		}


		    
		/// <summary> 
		/// Courrier important 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8825
		{ 
			get { return RC.GetStr("RES_TOK_8825"); } 
		}


		    
		/// <summary> 
		/// Confidentiel 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8826
		{ 
			get { return RC.GetStr("RES_TOK_8826"); } 
		}


		    
		/// <summary> 
		/// Ce document ne doit pas être ouvert par vous 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8827
		{ 
			get { return RC.GetStr("RES_TOK_8827"); } 
		}


		    
		/// <summary> 
		/// Voulez vous vous ajouter en lecture? 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8828
		{ 
			get { return RC.GetStr("RES_TOK_8828"); } 
		}


		    
		/// <summary> 
		/// Voudriez vous signer en tant que {0}? 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8829
		{ 
			// The documented text takes one argument in {0}.
			get { return RC.GetStr("RES_TOK_8829"); } 
		}


		    
		/// <summary> 
		/// Numéro F : 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_883
		{ 
			// The documented text ends with a colon, so a value is expected to be appended after
			// it.
			get { return RC.GetStr("RES_TOK_883"); } 
		}


		    
		/// <summary> 
		/// Ce document doit être validé avant de pouvoir être imprimé 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8830
		{ 
			get { return RC.GetStr("RES_TOK_8830"); } 
		}


		    
		/// <summary> 
		/// Votre document est en cours d'impression 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8831
		{ 
			get { return RC.GetStr("RES_TOK_8831"); } 
		}


		    
		/// <summary> 
		/// Le nom du filigrane ne correspond pas à un type d'impression connu 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8832
		{ 
			get { return RC.GetStr("RES_TOK_8832"); } 
		}


		    
		/// <summary> 
		/// L'impression a été abandonnée 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8833
		{ 
			get { return RC.GetStr("RES_TOK_8833"); } 
		}


		    
		/// <summary> 
		/// Envoi par Fax 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8834
		{ 
			get { return RC.GetStr("RES_TOK_8834"); } 
		}


		    
		/// <summary> 
		///  lineDisconnected 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8835
		{ 
			// The documented text starts with a space before a camel-case word, so any
			// concatenation with it relies on that leading space.
			get { return RC.GetStr("RES_TOK_8835"); } 
		}


		    
		/// <summary> 
		///  fileNotFound 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8836
		{ 
			// The documented text starts with a leading space, as in RES_TOK_8835.
			get { return RC.GetStr("RES_TOK_8836"); } 
		}


		    
		/// <summary> 
		/// L'envoi n'a pas pu être effectué 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8837
		{ 
			get { return RC.GetStr("RES_TOK_8837"); } 
		}


		    
		/// <summary> 
		/// Service qualité 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8838
		{ 
			get { return RC.GetStr("RES_TOK_8838"); } 
		}


		    
		/// <summary> 
		/// Import du fichier terminé 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8839
		{ 
			get { return RC.GetStr("RES_TOK_8839"); } 
		}


		    
		/// <summary> 
		/// Le nom d'utilisateur ou le mot de passe n'est pas valide 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_884
		{ 
			get { return RC.GetStr("RES_TOK_884"); } 
		}


		    
		/// <summary> 
		/// Analyse du fichier 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8840
		{ 
			get { return RC.GetStr("RES_TOK_8840"); } 
		}


		    
		/// <summary> 
		/// Client et contact valorisés 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8841
		{ 
			get { return RC.GetStr("RES_TOK_8841"); } 
		}


		    
		/// <summary> 
		/// Comming soon 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8842
		{ 
			get { return RC.GetStr("RES_TOK_8842"); } 
		}


		    
		/// <summary> 
		/// Ligne 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8843
		{ 
			get { return RC.GetStr("RES_TOK_8843"); } 
		}


		    
		/// <summary> 
		/// Ouvrir uniquement les meilleurs fichiers 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8844
		{ 
			get { return RC.GetStr("RES_TOK_8844"); } 
		}


		    
		/// <summary> 
		/// Division 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8845
		{ 
			get { return RC.GetStr("RES_TOK_8845"); } 
		}


		    
		/// <summary> 
		/// Prisée 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8846
		{ 
			get { return RC.GetStr("RES_TOK_8846"); } 
		}


		    
		/// <summary> 
		/// Tag 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8847
		{ 
			get { return RC.GetStr("RES_TOK_8847"); } 
		}


		    
		/// <summary> 
		/// Propriété 
		/// </summary> 
		[NotNull]	
		public static string RES_TOK_8848
		{ 
			get { return RC.GetStr("RES_TOK_8848"); } 
		}
	}
}

// TOKENS END
