/*
 * Holds one wetter_Werbeanzeigen_Bilder record, linked to a wetter_Werbeanzeigen entry through the
 * Guid Referenz, with Pfad, Name, MimeType, InitialerName and the erstellt, geaendert and
 * geloescht audit fields. ServiceStack attributes map the int ID as an auto-incremented primary
 * key and Referenz as a foreign key. DataContract attributes fix the serialized member names.
 * Equals compares all twelve properties by value, and GetHashCode folds the same twelve into one
 * int. The == and != operators route through object.Equals, so all of them agree.
 */
using ServiceStack.DataAnnotations;
using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;

namespace BrameLor.Sync.Api
{
    /// <summary>
    /// Only members marked DataMember take part in DataContract serialization, and each Name
    /// argument pins the wire name, so renaming a property alone does not change the serialized
    /// form.
    /// </summary>
    [DataContract]
    public class wetter_Werbeanzeigen_Bilder : IEquatable<wetter_Werbeanzeigen_Bilder>
    {
        /// <summary>
        /// Leaves every property at its default: strings null, Referenz Guid.Empty, erstelltAm
        /// DateTime.MinValue, ID and erstelltDurch 0, and the four nullable audit fields null.
        /// </summary>
        public wetter_Werbeanzeigen_Bilder() { }

        /// <summary>
        /// Fills the eight non-nullable or creation-time fields and leaves geaendertAm,
        /// geaendertDurch, geloeschtAm and geloeschtDurch null, so a freshly built instance carries
        /// no change or deletion data.
        /// </summary>
        public wetter_Werbeanzeigen_Bilder(int id, string pfad, string name, Guid referenz, string mimetype, string initialername, DateTime erstelltam, int erstelltdurch)
        {
            ID = id;
            Pfad = pfad;
            Name = name;
            Referenz = referenz;
            MimeType = mimetype;
            InitialerName = initialername;
            erstelltAm = erstelltam;
            erstelltDurch = erstelltdurch;
        }


        /// <summary>
        /// Gets or Sets ID
        /// </summary>
        [DataMember(Name = "ID")]
        [PrimaryKey]
        [AutoIncrement]
        public int ID { get; set; }

        /// <summary>
        /// Gets or Sets Pfad
        /// </summary>
        [DataMember(Name = "Pfad")]
        public string Pfad { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name = "Name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or Sets Referenz
        /// </summary>
        [DataMember(Name = "Referenz")]
        [ForeignKey(typeof(wetter_Werbeanzeigen))]
        public Guid Referenz { get; set; }

        /// <summary>
        /// Gets or Sets MimeType
        /// </summary>
        [DataMember(Name = "MimeType")]
        public string MimeType { get; set; }

        /// <summary>
        /// Gets or Sets InitialerName
        /// </summary>
        [DataMember(Name = "InitialerName")]
        public string InitialerName { get; set; }

        /// <summary>
        /// Gets or Sets erstelltAm
        /// </summary>
        [DataMember(Name = "erstelltAm")]
        public DateTime erstelltAm { get; set; }

        /// <summary>
        /// Gets or Sets erstelltDurch
        /// </summary>
        [DataMember(Name = "erstelltDurch")]
        public int erstelltDurch { get; set; }

        /// <summary>
        /// Gets or Sets geaendertAm
        /// </summary>
        [DataMember(Name = "geaendertAm")]
        public DateTime? geaendertAm { get; set; }

        /// <summary>
        /// Gets or Sets geaendertDurch
        /// </summary>
        [DataMember(Name = "geaendertDurch")]
        public int? geaendertDurch { get; set; }

        /// <summary>
        /// Gets or Sets geloeschtAm
        /// </summary>
        [DataMember(Name = "geloeschtAm")]
        public DateTime? geloeschtAm { get; set; }

        /// <summary>
        /// Gets or Sets geloeschtDurch
        /// </summary>
        [DataMember(Name = "geloeschtDurch")]
        public int? geloeschtDurch { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Builds a multi-line dump with CRLF endings, one line per property; a null string or
            // empty nullable appends nothing, so an unset geaendertAm prints as the bare label
            // "geaendertAm: ", and DateTime values are formatted with the current culture.
            StringBuilder sb = new StringBuilder();
            sb.Append("class wetter_Werbeanzeigen_Bilder {\r\n");
            sb.Append("  ID: ").Append(ID).Append("\r\n");
            sb.Append("  Pfad: ").Append(Pfad).Append("\r\n");
            sb.Append("  Name: ").Append(Name).Append("\r\n");
            sb.Append("  Referenz: ").Append(Referenz).Append("\r\n");
            sb.Append("  MimeType: ").Append(MimeType).Append("\r\n");
            sb.Append("  InitialerName: ").Append(InitialerName).Append("\r\n");
            sb.Append("  erstelltAm: ").Append(erstelltAm).Append("\r\n");
            sb.Append("  erstelltDurch: ").Append(erstelltDurch).Append("\r\n");
            sb.Append("  geaendertAm: ").Append(geaendertAm).Append("\r\n");
            sb.Append("  geaendertDurch: ").Append(geaendertDurch).Append("\r\n");
            sb.Append("  geloeschtAm: ").Append(geloeschtAm).Append("\r\n");
            sb.Append("  geloeschtDurch: ").Append(geloeschtDurch).Append("\r\n");
            sb.Append("}\r\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // Null and same-reference cases return early; the exact GetType comparison means an
            // instance of a derived class never equals a base-class instance, even when every
            // field matches.
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((wetter_Werbeanzeigen_Bilder)obj);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="other">Object to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(wetter_Werbeanzeigen_Bilder other)
        {
            // other == null goes through operator ==, which calls static object.Equals; that
            // returns true for null against null without calling back into this method, so the
            // check does not recurse.
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;

            // Each group is true when both sides match by ==, which for strings is an ordinal,
            // case-sensitive value comparison and for the nullable fields is true when both are
            // empty or both hold equal values; the != null guards keep .Equals from being called
            // on a null string, and any one mismatch short-circuits the chain to false.
            return
                (
                    this.ID == other.ID ||
                    this.ID.Equals(other.ID)
                ) &&
                (
                    this.Pfad == other.Pfad ||
                    this.Pfad != null &&
                    this.Pfad.Equals(other.Pfad)
                ) &&
                (
                    this.Name == other.Name ||
                    this.Name != null &&
                    this.Name.Equals(other.Name)
                ) &&
                (
                    this.Referenz == other.Referenz ||
                    this.Referenz.Equals(other.Referenz)
                ) &&
                (
                    this.MimeType == other.MimeType ||
                    this.MimeType != null &&
                    this.MimeType.Equals(other.MimeType)
                ) &&
                (
                    this.InitialerName == other.InitialerName ||
                    this.InitialerName != null &&
                    this.InitialerName.Equals(other.InitialerName)
                ) &&
                (
                    this.erstelltAm == other.erstelltAm ||
                    this.erstelltAm.Equals(other.erstelltAm)
                ) &&
                (
                    this.erstelltDurch == other.erstelltDurch ||
                    this.erstelltDurch.Equals(other.erstelltDurch)
                ) &&
                (
                    this.geaendertAm == other.geaendertAm ||
                    this.geaendertAm != null &&
                    this.geaendertAm.Equals(other.geaendertAm)
                ) &&
                (
                    this.geaendertDurch == other.geaendertDurch ||
                    this.geaendertDurch != null &&
                    this.geaendertDurch.Equals(other.geaendertDurch)
                ) &&
                (
                    this.geloeschtAm == other.geloeschtAm ||
                    this.geloeschtAm != null &&
                    this.geloeschtAm.Equals(other.geloeschtAm)
                ) &&
                (
                    this.geloeschtDurch == other.geloeschtDurch ||
                    this.geloeschtDurch != null &&
                    this.geloeschtDurch.Equals(other.geloeschtDurch)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                // Seeds with 41 and, for each field, multiplies by 59 and adds that field's hash;
                // for example, ID 1 contributes 41*59+1 = 2420 before the next field. A null or
                // empty field is skipped rather than adding a constant, and equal objects still
                // get equal hashes because Equals only matches null with null.
                int hash = 41;
                hash = hash * 59 + this.ID.GetHashCode();
                if (this.Pfad != null)
                    hash = hash * 59 + this.Pfad.GetHashCode();
                if (this.Name != null)
                    hash = hash * 59 + this.Name.GetHashCode();
                hash = hash * 59 + this.Referenz.GetHashCode();
                if (this.MimeType != null)
                    hash = hash * 59 + this.MimeType.GetHashCode();
                if (this.InitialerName != null)
                    hash = hash * 59 + this.InitialerName.GetHashCode();
                hash = hash * 59 + this.erstelltAm.GetHashCode();
                hash = hash * 59 + this.erstelltDurch.GetHashCode();
                if (this.geaendertAm != null)
                    hash = hash * 59 + this.geaendertAm.GetHashCode();
                if (this.geaendertDurch != null)
                    hash = hash * 59 + this.geaendertDurch.GetHashCode();
                if (this.geloeschtAm != null)
                    hash = hash * 59 + this.geloeschtAm.GetHashCode();
                if (this.geloeschtDurch != null)
                    hash = hash * 59 + this.geloeschtDurch.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// Delegates to static object.Equals, which handles null on either side and identical
        /// references before calling the virtual Equals(object), so == gives the same answer as
        /// Equals rather than comparing references.
        /// </summary>
        public static bool operator ==(wetter_Werbeanzeigen_Bilder left, wetter_Werbeanzeigen_Bilder right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Exact negation of ==, so the two operators can never disagree for the same pair.
        /// </summary>
        public static bool operator !=(wetter_Werbeanzeigen_Bilder left, wetter_Werbeanzeigen_Bilder right)
        {
            return !Equals(left, right);
        }

    }
}
