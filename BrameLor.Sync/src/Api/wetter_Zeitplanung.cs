/*
 * Holds one wetter_Zeitplanung record: a Guid ID, an optional Id_Werbeanzeige foreign key to
 * wetter_Werbeanzeigen, an Einblendung_Von and Einblendung_Bis pair, and the erstellt, geaendert
 * and geloescht audit fields. Every field except ID may be null. ServiceStack attributes mark ID
 * with AutoId and the link column as a foreign key, and the DataContract names fix the serialized
 * member names. Equals compares all ten properties, and GetHashCode mixes the same ten. The
 * operators reuse object.Equals, so all of them agree.
 */
using ServiceStack.DataAnnotations;
using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;

namespace BrameLor.Sync.Api
{ 
    /// <summary>
    /// Serialization covers only the DataMember properties, under the names given in each
    /// attribute, independent of later property renames.
    /// </summary>
    [DataContract]
    public class wetter_Zeitplanung : IEquatable<wetter_Zeitplanung>
    { 
        /// <summary>
        /// Leaves ID as Guid.Empty and every other property null.
        /// </summary>
        public wetter_Zeitplanung() { }

        /// <summary>
        /// Sets only ID; the link, both Einblendung values and all audit fields stay null,
        /// including erstelltAm and erstelltDurch, which here are nullable, unlike in
        /// wetter_Werbeanzeigen_Bilder.
        /// </summary>
        public wetter_Zeitplanung(Guid id)
        {
            ID = id;
        }

        /// <summary>
        /// Gets or Sets ID
        /// </summary>
        [DataMember(Name="ID")] 
        [AutoId]
        public Guid ID { get; set; }

        /// <summary>
        /// Gets or Sets Id_Werbeanzeige
        /// </summary>
        [DataMember(Name="Id_Werbeanzeige")] 
        [ForeignKey(typeof(wetter_Werbeanzeigen))]
        public Guid? Id_Werbeanzeige { get; set; }

        /// <summary>
        /// Gets or Sets Einblendung_Von
        /// </summary>
        [DataMember(Name="Einblendung_Von")] 
        public DateTime? Einblendung_Von { get; set; }

        /// <summary>
        /// Gets or Sets Einblendung_Bis
        /// </summary>
        [DataMember(Name="Einblendung_Bis")]
        public DateTime? Einblendung_Bis { get; set; }

        /// <summary>
        /// Gets or Sets erstelltAm
        /// </summary>
        [DataMember(Name="erstelltAm")] 
        public DateTime? erstelltAm { get; set; }

        /// <summary>
        /// Gets or Sets erstelltDurch
        /// </summary>
        [DataMember(Name="erstelltDurch")] 
        public int? erstelltDurch { get; set; }

        /// <summary>
        /// Gets or Sets geaendertAm
        /// </summary>
        [DataMember(Name="geaendertAm")] 
        public DateTime? geaendertAm { get; set; }

        /// <summary>
        /// Gets or Sets geaendertDurch
        /// </summary>
        [DataMember(Name="geaendertDurch")] 
        public int? geaendertDurch { get; set; }

        /// <summary>
        /// Gets or Sets geloeschtAm
        /// </summary>
        [DataMember(Name="geloeschtAm")] 
        public DateTime? geloeschtAm { get; set; }

        /// <summary>
        /// Gets or Sets geloeschtDurch
        /// </summary>
        [DataMember(Name="geloeschtDurch")] 
        public int? geloeschtDurch { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Writes one CRLF-terminated line per property; because everything except ID is
            // nullable, an instance built with the Guid constructor prints its ID followed by nine
            // labels with empty values.
            var sb = new StringBuilder();
            sb.Append("class wetter_Zeitplanung {\r\n");
            sb.Append("  ID: ").Append(ID).Append("\r\n");
            sb.Append("  Id_Werbeanzeige: ").Append(Id_Werbeanzeige).Append("\r\n");
            sb.Append("  Einblendung_Von: ").Append(Einblendung_Von).Append("\r\n");
            sb.Append("  Einblendung_Bis: ").Append(Einblendung_Bis).Append("\r\n");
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
            if( obj == null ) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact runtime type, so a derived-class instance with identical values
            // still compares unequal.
            if( obj.GetType() != GetType() ) return false;
            return Equals((wetter_Zeitplanung)obj);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="other">Object to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(wetter_Zeitplanung other)
        {
            // Uses operator ==, which lands in static object.Equals and returns false for a null
            // other without re-entering this method.
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            
            // Nullable == checks HasValue before comparing values, so two empty fields match and
            // an empty field never matches a set one; the ID is included, so two schedules with
            // identical windows and audit data but different IDs are unequal.
            return 
                (
                    this.ID == other.ID ||
                    this.ID.Equals(other.ID)
                ) && 
                (
                    this.Id_Werbeanzeige == other.Id_Werbeanzeige ||
                    this.Id_Werbeanzeige != null &&
                    this.Id_Werbeanzeige.Equals(other.Id_Werbeanzeige)
                ) && 
                (
                    this.Einblendung_Von == other.Einblendung_Von ||
                    this.Einblendung_Von != null &&
                    this.Einblendung_Von.Equals(other.Einblendung_Von)
                ) && 
                (
                    this.Einblendung_Bis == other.Einblendung_Bis ||
                    this.Einblendung_Bis != null &&
                    this.Einblendung_Bis.Equals(other.Einblendung_Bis)
                ) && 
                (
                    this.erstelltAm == other.erstelltAm ||
                    this.erstelltAm != null &&
                    this.erstelltAm.Equals(other.erstelltAm)
                ) && 
                (
                    this.erstelltDurch == other.erstelltDurch ||
                    this.erstelltDurch != null &&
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
                // Starts at 41 and folds in each present value as hash*59 + fieldHash, wrapping on
                // overflow; with every nullable empty, the result is just 41*59 +
                // ID.GetHashCode(), that is, 2419 plus the Guid's hash.
                int hash = 41;
                hash = hash * 59 + this.ID.GetHashCode();
                // Because empty fields add nothing, a lone set value hashes the same whichever
                // field holds it: with equal IDs, setting only erstelltDurch = 5 or only
                // geaendertDurch = 5 gives the same hash, and Equals still tells the two apart.
                if (this.Id_Werbeanzeige != null)
                    hash = hash * 59 + this.Id_Werbeanzeige.GetHashCode();
                if (this.Einblendung_Von != null)
                    hash = hash * 59 + this.Einblendung_Von.GetHashCode();
                if (this.Einblendung_Bis != null)
                    hash = hash * 59 + this.Einblendung_Bis.GetHashCode();
                if (this.erstelltAm != null)
                    hash = hash * 59 + this.erstelltAm.GetHashCode();
                if (this.erstelltDurch != null)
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
        /// Routes through static object.Equals, which covers null operands and reference identity
        /// before calling Equals(object), so == follows value equality.
        /// </summary>
        public static bool operator ==(wetter_Zeitplanung left, wetter_Zeitplanung right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Plain negation of ==, which keeps the two operators consistent.
        /// </summary>
        public static bool operator !=(wetter_Zeitplanung left, wetter_Zeitplanung right)
        {
            return !Equals(left, right);
        }

    }
}
