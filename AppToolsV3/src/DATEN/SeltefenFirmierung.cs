/*
 * Models an ID plus five text properties as a data-contract record with value equality. Equality
 * is layered: the operators call object.Equals, which handles nulls and calls the Equals(object)
 * override, and that override requires the exact runtime type before the typed Equals compares all
 * six properties in turn. GetHashCode reads the same six properties, which keeps equal instances
 * at equal hashes.
 */
namespace DATEN {
    using System.Runtime.Serialization;
    using System;
    using System.Text;

    /// <summary>
    /// 
    /// </summary>
    [DataContract]
    public class SeltefenFirmierung : IEquatable<SeltefenFirmierung> {
        public SeltefenFirmierung() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="SeltefenFirmierung" /> class.
        /// </summary>
        /// <param name="id">ID.</param>
        /// <param name="name">Name.</param>
        /// <param name="unternehmenstyp">Unternehmenstyp.</param>
        /// <param name="strasse">Strasse.</param>
        /// <param name="plz">PLZ.</param>
        /// <param name="ort">Ort.</param>
        public SeltefenFirmierung(int? id, string name, string unternehmenstyp, string strasse, string plz, string ort) {
            // Nothing is validated or trimmed, so a PLZ of "01234" stays text with its leading
            // zero intact.
            ID = id;
            Name = name;
            Unternehmenstyp = unternehmenstyp;
            Strasse = strasse;
            PLZ = plz;
            Ort = ort;
        }


        /// <summary>
        /// DataMember marks the properties a data-contract serializer reads and writes; each Name
        /// repeats the property name, so the serialized form keeps that name even if the property
        /// is renamed.
        /// </summary>
        [DataMember(Name = "ID")]
        public int? ID { get; set; }

        [DataMember(Name = "Name")]
        public string Name { get; set; }

        [DataMember(Name = "Unternehmenstyp")]
        public string Unternehmenstyp { get; set; }

        [DataMember(Name = "Strasse")]
        public string Strasse { get; set; }

        [DataMember(Name = "PLZ")]
        public string PLZ { get; set; }

        [DataMember(Name = "Ort")]
        public string Ort { get; set; }

        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString() {
            var sb = new StringBuilder();
            // Each property goes on its own CRLF-terminated line in declaration order, and a null
            // ID or string shows as an empty value after its label.
            sb.Append("class SeltefenFirmierung {\r\n");
            sb.Append("  ID: ").Append(ID).Append("\r\n");
            sb.Append("  Name: ").Append(Name).Append("\r\n");
            sb.Append("  Unternehmenstyp: ").Append(Unternehmenstyp).Append("\r\n");
            sb.Append("  Strasse: ").Append(Strasse).Append("\r\n");
            sb.Append("  PLZ: ").Append(PLZ).Append("\r\n");
            sb.Append("  Ort: ").Append(Ort).Append("\r\n");
            sb.Append("}\r\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj) {
            // obj is typed object here, so this == is a plain reference test and does not go
            // through the overloaded operator.
            if (obj == null) { return false; }
            if (ReferenceEquals(this, obj)) { return true; }
            // Exact type match, so an instance of a derived class never compares equal to a
            // SeltefenFirmierung.
            if (obj.GetType() != GetType()) {
                return false;
            }

            return Equals((SeltefenFirmierung)obj);
        }

        /// <summary>
        /// Returns true if SeltefenFirmierung instances are equal
        /// </summary>
        /// <param name="other">Instance of SeltefenFirmierung to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(SeltefenFirmierung other) {
            // Here == is the class's own operator; object.Equals(other, null) returns true for a
            // null other without calling back into this method, so there is no recursion.
            if (other == null) { return false; }
            if (ReferenceEquals(this, other)) { return true; }
            // The && chain stops at the first differing property. Strings compare ordinally, so
            // case and leading zeros matter: PLZ "01234" differs from "1234", and Ort "a" from
            // "A".
            return
                (
                    ID == other.ID ||
                    ID != null &&
                    ID.Equals(other.ID)) &&
                (
                    Name == other.Name ||
                    Name != null &&
                    Name.Equals(other.Name)) &&
                (
                    Unternehmenstyp == other.Unternehmenstyp ||
                    Unternehmenstyp != null &&
                    Unternehmenstyp.Equals(other.Unternehmenstyp)) &&
                (
                    Strasse == other.Strasse ||
                    Strasse != null &&
                    Strasse.Equals(other.Strasse)) &&
                (
                    PLZ == other.PLZ ||
                    PLZ != null &&
                    PLZ.Equals(other.PLZ)) &&
                (
                    Ort == other.Ort ||
                    Ort != null &&
                    Ort.Equals(other.Ort));
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode() {
            unchecked { // Overflow is fine, just wrap
                // Seeds with 41 and, for each non-null property in declaration order, multiplies
                // by 59 and adds that property's hash; ID = 1 followed by a Name with hash h gives
                // (41 * 59 + 1) * 59 + h = 142780 + h.
                int hash = 41;
                // A null property is skipped rather than mixed in as zero, so with all else the
                // same, Name "x" with Unternehmenstyp null and Name null with Unternehmenstyp "x"
                // share a hash while Equals still tells them apart.
                if (ID != null)
                    hash = hash * 59 + ID.GetHashCode();
                if (Name != null)
                    hash = hash * 59 + Name.GetHashCode();
                if (Unternehmenstyp != null)
                    hash = hash * 59 + Unternehmenstyp.GetHashCode();
                if (Strasse != null)
                    hash = hash * 59 + Strasse.GetHashCode();
                if (PLZ != null)
                    hash = hash * 59 + PLZ.GetHashCode();
                if (Ort != null)
                    hash = hash * 59 + Ort.GetHashCode();
                return hash;
            }
        }

        #region Operators
#pragma warning disable 1591

        /// <summary>
        /// Two nulls give true and one null gives false; otherwise the result comes from the
        /// Equals(object) override and its exact-type check.
        /// </summary>
        public static bool operator ==(SeltefenFirmierung left, SeltefenFirmierung right) {
            return Equals(left, right);
        }

        public static bool operator !=(SeltefenFirmierung left, SeltefenFirmierung right) {
            return !Equals(left, right);
        }

#pragma warning restore 1591
        #endregion Operators
    }
}
