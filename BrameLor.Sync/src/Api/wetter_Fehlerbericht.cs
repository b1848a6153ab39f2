using System;
using System.Runtime.Serialization;
using System.Text;
using ServiceStack.DataAnnotations;

namespace BrameLor.Sync.Api {
    /// <summary>
    /// Value-equality model: two reports are equal only when ID, ErstelltAm, Contact and AppVersion
    /// all match. Two copies of one stored report therefore differ once any field changes.
    /// </summary>
    public class wetter_Fehlerbericht : IEquatable<wetter_Fehlerbericht> {
        /// <summary>
        /// Leaves ID as Guid.Empty, ErstelltAm as DateTime.MinValue and both strings null until
        /// they are set.
        /// </summary>
        public wetter_Fehlerbericht() { }
        /// <summary>
        /// Contact is not taken here and stays null.
        /// </summary>
        public wetter_Fehlerbericht(Guid id, DateTime erstelltam, String appversion) {
            this.ID = id;
            this.ErstelltAm = erstelltam;
            this.AppVersion = appversion;
        }

        /// <summary>
        /// Gets Or Sets ID
        /// </summary>
        [DataMember(Name="ID")]
        [AutoId]
        public Guid ID { get; set; }
        /// <summary>
        /// Gets Or Sets ErstelltAm
        /// </summary>
        [DataMember(Name="ErstelltAm")]
        public DateTime ErstelltAm { get; set; }
        /// <summary>
        /// Gets Or Sets Contact
        /// </summary>
        [DataMember(Name="Contact")]
        public string Contact { get; set; }
        /// <summary>
        /// Gets Or Sets AppVersion
        /// </summary>
        [DataMember(Name="AppVersion")]
        public string AppVersion { get; set; }
        

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString() {
            // DateTime is formatted with the current culture, and a null string appends nothing,
            // so this text is for logs and not for parsing.
            var sb = new StringBuilder();
            sb.Append("class wetter_Fehlerbericht {\r\n");
            sb.Append("  ID: ").Append(ID).Append("\r\n");
            sb.Append("  ErstelltAm: ").Append(ErstelltAm).Append("\r\n");
            sb.Append("  Contact: ").Append(Contact).Append("\r\n");
            sb.Append("  AppVersion: ").Append(AppVersion).Append("\r\n");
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
            // The exact type match keeps equality symmetric, because a derived instance never
            // equals a base one.
            if (obj.GetType() != GetType()) return false;
            return Equals((wetter_Fehlerbericht)obj);
        }

        /// <summary>
        /// Returns true if wetter_Fehlerbericht instances are equal
        /// </summary>
        /// <param name="other">Instance of wetter_Fehlerbericht to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(wetter_Fehlerbericht other) {
            // other == null goes through the overloaded operator. Object.Equals returns on null
            // before calling Equals, so this does not recurse.
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // DateTime equality compares ticks only and ignores Kind. String comparison is ordinal
            // and case-sensitive, with null equal only to null.
            return 
                (
                    this.ID == other.ID ||
                    this.ID.Equals(other.ID)
                ) && 
                (
                    this.ErstelltAm == other.ErstelltAm ||
                    this.ErstelltAm.Equals(other.ErstelltAm)
                ) && 
                (
                    this.Contact == other.Contact ||
                    this.Contact != null &&
                    this.Contact.Equals(other.Contact)
                ) && 
                (
                    this.AppVersion == other.AppVersion ||
                    this.AppVersion != null &&
                    this.AppVersion.Equals(other.AppVersion)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode() {
            unchecked // Overflow is fine, just wrap
            {
                // Every property is settable and feeds the hash, so changing one while the object
                // is a dictionary key or in a HashSet leaves it unfindable. A null string adds
                // nothing. With both strings null the result is (2419 + h(ID)) * 59 +
                // h(ErstelltAm), since 41 * 59 = 2419.
                int hash = 41;
                    hash = hash * 59 + this.ID.GetHashCode();
                    hash = hash * 59 + this.ErstelltAm.GetHashCode();
                    if (this.Contact != null)
                    hash = hash * 59 + this.Contact.GetHashCode();
                    if (this.AppVersion != null)
                    hash = hash * 59 + this.AppVersion.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// Equals
        /// </summary>
        public static bool operator ==(wetter_Fehlerbericht left, wetter_Fehlerbericht right) {
            // Both null gives true and exactly one null gives false. Otherwise left.Equals(object)
            // decides.
            return Object.Equals(left, right);
        }

        /// <summary>
        /// Not Equals
        /// </summary>
        public static bool operator !=(wetter_Fehlerbericht left, wetter_Fehlerbericht right) {
            return !Object.Equals(left, right);
        }

    }
}
