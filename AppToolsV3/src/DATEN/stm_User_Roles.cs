using System;
using ServiceStack.DataAnnotations;
using System.Runtime.Serialization;
using System.Text;

namespace DATEN {
	/// <summary>
	/// Holds a User_ID and Role_ID pair. Both are nullable, so a row can exist with either one
	/// missing.
	/// </summary>
	[DataContract]
	public class stm_User_Roles :  IEquatable<stm_User_Roles>
	{
				
		public stm_User_Roles() { }
		public stm_User_Roles(int id) {
			this.ID = id;
		}
		
		[DataMember(Name="ID")]
		[PrimaryKey]
		[AutoIncrement]
		public int ID { get; set; }

		[DataMember(Name="User_ID")]
		public int? User_ID { get; set; }

		[DataMember(Name="Role_ID")]
		public int? Role_ID { get; set; }

		
				/// <summary>
		/// Returns the string presentation of the object
		/// </summary>
		/// <returns>String presentation of the object</returns>
		public override string ToString()
		{
			var sb = new StringBuilder();
			sb.Append("class stm_User_Roles {\r\n");
			sb.Append("  ID: ").Append(ID).Append("\r\n");
			sb.Append("  User_ID: ").Append(User_ID).Append("\r\n");
			sb.Append("  Role_ID: ").Append(Role_ID).Append("\r\n");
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
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != GetType()) return false;
			return this.Equals((stm_User_Roles)obj);
		}

		/// <summary>
		/// Returns true if objects are equal
		/// </summary>
		/// <param name="other">Other object to be compared</param>
		/// <returns>Boolean</returns>
		public bool Equals(stm_User_Roles other)
		{
			if (ReferenceEquals(null, other)) return false;
			if (ReferenceEquals(this, other)) return true;
			return 
				(
					this.ID == other.ID ||
					this.ID.Equals(other.ID)
				) && 
				(
					this.User_ID == other.User_ID ||
					this.User_ID != null &&
					this.User_ID.Equals(other.User_ID)
				) && 
				(
					this.Role_ID == other.Role_ID ||
					this.Role_ID != null &&
					this.Role_ID.Equals(other.Role_ID)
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
				// For ID 1, User_ID 2, Role_ID 3: 41*59+1=2420, 2420*59+2=142782,
				// 142782*59+3=8424141. Null members are skipped, so ID 1, User_ID 2, Role_ID null
				// and ID 1, User_ID null, Role_ID 2 both give 142782. Equals then tells them
				// apart.
				int hash = 41;
				// Suitable nullity checks etc, of course :)
								hash = hash * 59 + this.ID.GetHashCode();
								if (this.User_ID != null)
					hash = hash * 59 + this.User_ID.GetHashCode();
				
								if (this.Role_ID != null)
					hash = hash * 59 + this.Role_ID.GetHashCode();
				
				return hash;
			}
		}

		#region Operators

		/// <summary>
		/// Two nulls are equal and one null is unequal. Using == on stm_User_Roles inside these
		/// operators would recurse.
		/// </summary>
		public static bool operator ==(stm_User_Roles left, stm_User_Roles right)
		{
			return Equals(left, right);
		}

		public static bool operator !=(stm_User_Roles left, stm_User_Roles right)
		{
			return !Equals(left, right);
		}

		#endregion Operators

	}
}
