/*
 * Carries one file's metadata record through data-contract serialization and gives it value
 * semantics over its four properties. The == and != operators call object.Equals, which settles
 * nulls and then calls the Equals(object) override; that override checks the exact runtime type
 * and hands off to the typed Equals, which compares field by field. GetHashCode folds the same
 * four properties, so equal instances hash alike.
 */
namespace DATEN {
    using System.Runtime.Serialization;
    using System;
    using System.Text;

    /// <summary>
    /// 
    /// </summary>
    [DataContract]
    public class FileMetaData : IEquatable<FileMetaData> {
        public FileMetaData() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="FileMetaData" /> class.
        /// </summary>
        /// <param name="id">ID.</param>
        /// <param name="initialername">InitialerName.</param>
        /// <param name="mimetype">MimeType.</param>
        /// <param name="url">URL.</param>
        public FileMetaData(int? id, string initialername, string mimetype, string url) {
            ID = id;
            InitialerName = initialername;
            MimeType = mimetype;
            URL = url;
        }


        /// <summary>
        /// The serialized member name comes from Name, not from the property, so renaming the
        /// property leaves the serialized name as it is.
        /// </summary>
        [DataMember(Name = "ID")]
        public int? ID { get; set; }

        [DataMember(Name = "InitialerName")]
        public string InitialerName { get; set; }

        [DataMember(Name = "MimeType")]
        public string MimeType { get; set; }

        [DataMember(Name = "URL")]
        public string URL { get; set; }

        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString() {
            var sb = new StringBuilder();
            // A null value appends nothing, so an unset property prints as its label with an empty
            // value, for example "  URL: " followed by the line break.
            sb.Append("class FileMetaData {\r\n");
            sb.Append("  ID: ").Append(ID).Append("\r\n");
            sb.Append("  InitialerName: ").Append(InitialerName).Append("\r\n");
            sb.Append("  MimeType: ").Append(MimeType).Append("\r\n");
            sb.Append("  URL: ").Append(URL).Append("\r\n");
            sb.Append("}\r\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj) {
            if (obj == null) { return false; }
            if (ReferenceEquals(this, obj)) { return true; }
            if (obj.GetType() != GetType()) {
                return false;
            }

            return Equals((FileMetaData)obj);
        }

        /// <summary>
        /// Returns true if FileMetaData instances are equal
        /// </summary>
        /// <param name="other">Instance of FileMetaData to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(FileMetaData other) {
            // This == is the overloaded operator, which calls object.Equals(other, null); that
            // returns true for a null other without calling back into this method.
            if (other == null) { return false; }
            if (ReferenceEquals(this, other)) { return true; }
            // Each clause counts two nulls as equal and a null against a value as unequal; strings
            // compare ordinally and case-sensitively, so "a.pdf" and "A.pdf" differ.
            return
                (
                    ID == other.ID ||
                    ID != null &&
                    ID.Equals(other.ID)) &&
                (
                    InitialerName == other.InitialerName ||
                    InitialerName != null &&
                    InitialerName.Equals(other.InitialerName)) &&
                (
                    MimeType == other.MimeType ||
                    MimeType != null &&
                    MimeType.Equals(other.MimeType)) &&
                (
                    URL == other.URL ||
                    URL != null &&
                    URL.Equals(other.URL));
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode() {
            unchecked { // Overflow is fine, just wrap
                // Each non-null property, in declaration order, multiplies the running value by 59
                // and adds its own hash: with only ID = 5 set the result is 41 * 59 + 5 = 2424,
                // and with every property null it stays 41.
                int hash = 41;
                if (ID != null)
                    hash = hash * 59 + ID.GetHashCode();
                if (InitialerName != null)
                    hash = hash * 59 + InitialerName.GetHashCode();
                if (MimeType != null)
                    hash = hash * 59 + MimeType.GetHashCode();
                if (URL != null)
                    hash = hash * 59 + URL.GetHashCode();
                return hash;
            }
        }

        #region Operators
#pragma warning disable 1591

        /// <summary>
        /// object.Equals returns true for two nulls, false when only one side is null, and
        /// otherwise calls the Equals(object) override.
        /// </summary>
        public static bool operator ==(FileMetaData left, FileMetaData right) {
            return Equals(left, right);
        }

        public static bool operator !=(FileMetaData left, FileMetaData right) {
            return !Equals(left, right);
        }

#pragma warning restore 1591
        #endregion Operators
    }
}
