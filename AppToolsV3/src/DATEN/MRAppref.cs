/*
 * Holds one app link entry as a plain record, where each DataMember name gives a property's wire
 * key and the BsonId property serves as the LiteDB document key.
 */
using DATEN;
using LiteDB;
using P42.Utils;
using System.Runtime.Serialization;

namespace DATEN
{
    public class MRAppref // class used to deserialize exactly what comes back from the API for database queries
    {
        #region Properties

        /// <summary>
        /// Has no DataMember name, so this key is separate from the API's id_applink value below.
        /// </summary>
        [BsonId]
        public int Id { get; set; }
        /// <summary>
        /// The wire key is lowercase, unlike the property name.
        /// </summary>
        [DataMember(Name = "id_applink")]
        public int ID_Applink { get; set; }
        [DataMember(Name = "ID_Produkt")]
        public int? ID_Produkt { get; set; }
        [DataMember(Name = "Beschreibung")]
        public string Beschreibung { get; set; }
        [DataMember(Name = "Untertitel")]
        public string Untertitel { get; set; }
        [DataMember(Name = "AppLink_Android")]
        public string AppLink_Android { get; set; }
        [DataMember(Name = "AppLink_iOS")]
        public string AppLink_iOS { get; set; }
        [DataMember(Name = "AppStore_iOS")]
        public string AppStore_iOS { get; set; }

        /// <summary>
        /// Nullable, so a missing order value stays null rather than zero.
        /// </summary>
        [DataMember(Name = "Reihenfolge")]
        public int? Reihenfolge { get; set; }
        [DataMember(Name = "Weblink_Url")]
        public string Weblink_Url { get; set; }

        #endregion

        #region Constructors
        #endregion
    }
}
