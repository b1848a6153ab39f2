/*
 * Holds one wetter_Werbeanzeigen record as a plain data object whose public properties carry
 * DataMember names for serialization and ServiceStack OrmLite attributes for storage: ID is an
 * AutoId Guid, and ID_Bild and ID_Overlay are both declared as foreign keys to
 * wetter_Werbeanzeigen_Bilder. Apart from ID, every property is nullable, so a missing value is
 * null rather than a default. ToString, both Equals overloads and GetHashCode each cover the same
 * thirteen properties, so a new property has to be added to all of them to keep printing, equality
 * and hashing consistent.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using ServiceStack.DataAnnotations;

namespace BrameLor.Sync.Api {
    /// <summary>
    /// DataContract makes the data contract serializer take only the DataMember-marked properties,
    /// under the names given in each DataMember attribute.
    /// </summary>
    [DataContract]
    public class wetter_Werbeanzeigen : IEquatable<wetter_Werbeanzeigen> {
        /// <summary>
        /// Leaves ID as Guid.Empty and every other property null.
        /// </summary>
        public wetter_Werbeanzeigen() { }
        /// <summary>
        /// Sets only ID; all other properties stay null until assigned.
        /// </summary>
        public wetter_Werbeanzeigen(Guid id) {
            this.ID = id;
        }

        /// <summary>
        /// Gets Or Sets ID
        /// </summary>
        [DataMember(Name="ID")]
        [AutoId]
        public Guid ID { get; set; }
        /// <summary>
        /// Gets Or Sets aktiv
        /// </summary>
        [DataMember(Name="aktiv")]
        public bool? aktiv { get; set; }
        /// <summary>
        /// Gets Or Sets weblink
        /// </summary>
        [DataMember(Name="weblink")]
        public string weblink { get; set; }
        /// <summary>
        /// Gets Or Sets extern_oeffnen
        /// </summary>
        [DataMember(Name="extern_oeffnen")]
        public bool? extern_oeffnen { get; set; }
        /// <summary>
        /// Gets Or Sets ID_Bild
        /// </summary>
        [DataMember(Name="ID_Bild")]
        [ForeignKey(typeof(wetter_Werbeanzeigen_Bilder))]
        public int? ID_Bild { get; set; }
        /// <summary>
        /// Gets Or Sets ID_Overlay
        /// </summary>
        [DataMember(Name="ID_Overlay")]
        [ForeignKey(typeof(wetter_Werbeanzeigen_Bilder))]
        public int? ID_Overlay { get; set; }
        /// <summary>
        /// Gets Or Sets Gesamtzahl_Klicks
        /// </summary>
        [DataMember(Name="Gesamtzahl_Klicks")]
        public long? Gesamtzahl_Klicks { get; set; }
        /// <summary>
        /// Gets Or Sets erstelltAm
        /// </summary>
        [DataMember(Name="erstelltAm")]
        public DateTime? erstelltAm { get; set; }
        /// <summary>
        /// Gets Or Sets erstelltDurch
        /// </summary>
        [DataMember(Name="erstelltDurch")]
        public int? erstelltDurch { get; set; }
        /// <summary>
        /// Gets Or Sets geaendertAm
        /// </summary>
        [DataMember(Name="geaendertAm")]
        public DateTime? geaendertAm { get; set; }
        /// <summary>
        /// Gets Or Sets geaendertDurch
        /// </summary>
        [DataMember(Name="geaendertDurch")]
        public int? geaendertDurch { get; set; }
        /// <summary>
        /// Gets Or Sets geloeschtAm
        /// </summary>
        [DataMember(Name="geloeschtAm")]
        public DateTime? geloeschtAm { get; set; }
        /// <summary>
        /// Gets Or Sets geloeschtDurch
        /// </summary>
        [DataMember(Name="geloeschtDurch")]
        public int? geloeschtDurch { get; set; }
        

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString() {
            // Builds a multi-line dump with one "name: value" line per property, each ended by
            // CRLF whatever the platform.
            var sb = new StringBuilder();
            sb.Append("class wetter_Werbeanzeigen {\r\n");
            sb.Append("  ID: ").Append(ID).Append("\r\n");
            // A null nullable value boxes to null, and StringBuilder appends nothing for null, so
            // a missing value prints as "aktiv: " with an empty value.
            sb.Append("  aktiv: ").Append(aktiv).Append("\r\n");
            sb.Append("  weblink: ").Append(weblink).Append("\r\n");
            sb.Append("  extern_oeffnen: ").Append(extern_oeffnen).Append("\r\n");
            sb.Append("  ID_Bild: ").Append(ID_Bild).Append("\r\n");
            sb.Append("  ID_Overlay: ").Append(ID_Overlay).Append("\r\n");
            sb.Append("  Gesamtzahl_Klicks: ").Append(Gesamtzahl_Klicks).Append("\r\n");
            // DateTime values are formatted with the current culture, so this text differs between
            // machines and is not suited to parsing back.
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
        public override bool Equals(object obj) {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type check means an instance of a derived class never equals a base-class
            // instance, even with identical property values.
            if (obj.GetType() != GetType()) return false;
            // The cast cannot fail after the type match above; the typed overload then compares
            // the fields.
            return Equals((wetter_Werbeanzeigen)obj);
        }

        /// <summary>
        /// Returns true if wetter_Werbeanzeigen instances are equal
        /// </summary>
        /// <param name="other">Instance of wetter_Werbeanzeigen to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(wetter_Werbeanzeigen other) {
            // This == is the overloaded operator; Object.Equals answers directly when either side
            // is null without calling back into Equals, so the check does not recurse.
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // Every property must match. For the nullable fields the lifted == already counts two
            // nulls, or two equal values, as equal; for weblink, string == compares contents
            // ordinally, so "Abc" and "abc" differ. One null and one set value never match,
            // because == is false and the null-guarded Equals is either skipped or returns false.
            return 
                (
                    this.ID == other.ID ||
                    this.ID.Equals(other.ID)
                ) && 
                (
                    this.aktiv == other.aktiv ||
                    this.aktiv != null &&
                    this.aktiv.Equals(other.aktiv)
                ) && 
                (
                    this.weblink == other.weblink ||
                    this.weblink != null &&
                    this.weblink.Equals(other.weblink)
                ) && 
                (
                    this.extern_oeffnen == other.extern_oeffnen ||
                    this.extern_oeffnen != null &&
                    this.extern_oeffnen.Equals(other.extern_oeffnen)
                ) && 
                (
                    this.ID_Bild == other.ID_Bild ||
                    this.ID_Bild != null &&
                    this.ID_Bild.Equals(other.ID_Bild)
                ) && 
                (
                    this.ID_Overlay == other.ID_Overlay ||
                    this.ID_Overlay != null &&
                    this.ID_Overlay.Equals(other.ID_Overlay)
                ) && 
                (
                    this.Gesamtzahl_Klicks == other.Gesamtzahl_Klicks ||
                    this.Gesamtzahl_Klicks != null &&
                    this.Gesamtzahl_Klicks.Equals(other.Gesamtzahl_Klicks)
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
        public override int GetHashCode() {
            unchecked // Overflow is fine, just wrap
            {
                // Starts at 41 and folds in each property as hash * 59 + fieldHash; for example, a
                // Guid hash of 7 gives 41 * 59 + 7 = 2426 after ID.
                int hash = 41;
                    hash = hash * 59 + this.ID.GetHashCode();
                    // A null property is skipped rather than mixed in as zero, leaving the running
                    // value untouched; equal objects still hash alike because Equals requires the
                    // same properties to be null on both sides.
                    if (this.aktiv != null)
                    hash = hash * 59 + this.aktiv.GetHashCode();
                    // Every property is settable, so changing one after the object has been used
                    // as a dictionary key or set member changes its hash and the entry can no
                    // longer be found.
                    if (this.weblink != null)
                    hash = hash * 59 + this.weblink.GetHashCode();
                    if (this.extern_oeffnen != null)
                    hash = hash * 59 + this.extern_oeffnen.GetHashCode();
                    if (this.ID_Bild != null)
                    hash = hash * 59 + this.ID_Bild.GetHashCode();
                    if (this.ID_Overlay != null)
                    hash = hash * 59 + this.ID_Overlay.GetHashCode();
                    if (this.Gesamtzahl_Klicks != null)
                    hash = hash * 59 + this.Gesamtzahl_Klicks.GetHashCode();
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
        /// Equals
        /// </summary>
        public static bool operator ==(wetter_Werbeanzeigen left, wetter_Werbeanzeigen right) {
            // Object.Equals returns true for the same reference or two nulls, false when only one
            // side is null, and otherwise calls the virtual Equals(object) above, so == follows
            // the same field rules as Equals.
            return Object.Equals(left, right);
        }

        /// <summary>
        /// Not Equals
        /// </summary>
        public static bool operator !=(wetter_Werbeanzeigen left, wetter_Werbeanzeigen right) {
            // Defined as the exact negation of the same Object.Equals call, so == and != cannot
            // disagree.
            return !Object.Equals(left, right);
        }

    }
}
