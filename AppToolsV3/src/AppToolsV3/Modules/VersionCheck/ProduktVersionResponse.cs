using System;
using System.Runtime.Serialization;
using System.Text;

namespace AppToolsV3.Modules.VersionCheck
{
	[DataContract]
	public class ProduktVersionResponse : IEquatable<ProduktVersionResponse>
	{
		public ProduktVersionResponse()
		{
		}

		public ProduktVersionResponse(string latestversion, UpdateStatusEnum updateStatus)
		{
			LatestVersion = latestversion;
			UpdateStatus = updateStatus;
		}

		/// <summary>
		/// Gets or Sets LatestVersion
		/// </summary>
		[DataMember(Name = "LatestVersion")]
		public string LatestVersion { get; set; }


		/// <summary>
		/// Kept out of the serialized form. It parses on every read and throws when LatestVersion
		/// is null or not dotted numbers. Parsed values compare numerically, so 10.0 ranks above
		/// 9.0.
		/// </summary>
		[IgnoreDataMember]
		public Version GetVersion => new Version(LatestVersion);

		/// <summary>
		/// Gets or Sets UpdateStatus
		/// </summary>
		[DataMember(Name = "UpdateStatus")]
		public UpdateStatusEnum UpdateStatus { get; set; }

		/// <summary>
		/// Returns the string presentation of the object
		/// </summary>
		/// <returns>String presentation of the object</returns>
		public override string ToString()
		{
			var sb = new StringBuilder();
			// Shows LatestVersion only and always uses \r\n line breaks.
			sb.Append("class ProduktVersionResponse {\r\n");
			sb.Append("  LatestVersion: ").Append(LatestVersion).Append("\r\n");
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
			if (obj == null) return false;
			if (ReferenceEquals(this, obj)) return true;
			// Requiring the exact same type keeps a derived instance from equalling a base one, so
			// equality stays symmetric.
			if (obj.GetType() != GetType()) return false;
			return Equals((ProduktVersionResponse)obj);
		}

		/// <summary>
		/// Returns true if ProduktVersionResponse instances are equal
		/// </summary>
		/// <param name="other">Instance of ProduktVersionResponse to be compared</param>
		/// <returns>Boolean</returns>
		public bool Equals(ProduktVersionResponse other)
		{
			if (other == null) return false;
			if (ReferenceEquals(this, other)) return true;

			// Equality and the hash look only at LatestVersion, so two replies that differ only in
			// UpdateStatus compare equal. The string match is ordinal, so "1.0" and "1.0.0"
			// differ.
			return
				(
				LatestVersion == other.LatestVersion ||
				(LatestVersion != null && LatestVersion.Equals(other.LatestVersion))
				);
		}

		/// <summary>
		/// Gets the hash code
		/// </summary>
		/// <returns>Hash code</returns>
		public override int GetHashCode()
		{
			unchecked
			{ // Overflow is fine, just wrap
				// With LatestVersion null the hash is 41. Otherwise it is 41 * 59 = 2419 plus the
				// string's hash, wrapping on overflow.
				var hashCode = 41;
				// Suitable nullity checks etc, of course :)
				if (LatestVersion != null)
					hashCode = hashCode * 59 + LatestVersion.GetHashCode();
				return hashCode;
			}
		}

		/// <summary>
		/// Compares two ProduktVersionResponse instances
		/// </summary>
		/// <param name="left">First instance to compare</param>
		/// <param name="right">Second instance to compare</param>
		/// <returns>Boolean</returns>
		public static bool operator ==(ProduktVersionResponse left, ProduktVersionResponse right) => Equals(left, right);

		/// <summary>
		/// Compares two ProduktVersionResponse instances
		/// </summary>
		/// <param name="left">First instance to compare</param>
		/// <param name="right">Second instance to compare</param>
		/// <returns>Boolean</returns>
		public static bool operator !=(ProduktVersionResponse left, ProduktVersionResponse right) => !Equals(left, right);
	}
}
