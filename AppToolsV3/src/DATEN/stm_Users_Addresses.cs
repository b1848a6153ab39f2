/*
 * Row model for an address owned by a user, mapped by ServiceStack OrmLite and serialised under
 * its DataMember names. Unlike the other foreign-key-like fields, User_ID is a non-nullable int,
 * so an address always carries an owner value, which is 0 when unset. Equals compares all
 * properties, ID included, and GetHashCode folds them in the same order. The == and != operators
 * route through object.Equals into that override.
 */
using System;
using ServiceStack.DataAnnotations;
using System.Runtime.Serialization;
using System.Text;

namespace DATEN {
	[DataContract]
	public class stm_Users_Addresses :  IEquatable<stm_Users_Addresses>
	{
				
		public stm_Users_Addresses() { }
		/// <summary>
		/// Sets the key and the owning user, and leaves every address field null.
		/// </summary>
		public stm_Users_Addresses(int id, int user_id) {
			this.ID = id;
			this.User_ID = user_id;
		}
		
		/// <summary>
		/// Primary key; with AutoIncrement, the database generates it on insert.
		/// </summary>
		[DataMember(Name="ID")]
		[PrimaryKey]
		[AutoIncrement]
		public int ID { get; set; }

		[DataMember(Name="Anrede")]
		public string Anrede { get; set; }

		[DataMember(Name="Vorname")]
		public string Vorname { get; set; }

		[DataMember(Name="ZweiterVorname")]
		public string ZweiterVorname { get; set; }

		[DataMember(Name="Nachname")]
		public string Nachname { get; set; }

		[DataMember(Name="Suffix")]
		public string Suffix { get; set; }

		[DataMember(Name="Firma")]
		public string Firma { get; set; }

		[DataMember(Name="Strasse")]
		public string Strasse { get; set; }

		[DataMember(Name="Stadt")]
		public string Stadt { get; set; }

		[DataMember(Name="LandID")]
		public string LandID { get; set; }

		[DataMember(Name="Plz")]
		public string Plz { get; set; }

		[DataMember(Name="Telefon")]
		public string Telefon { get; set; }

		[DataMember(Name="Fax")]
		public string Fax { get; set; }

		[DataMember(Name="Steuernummer")]
		public string Steuernummer { get; set; }

		/// <summary>
		/// This field is nullable, so Equals and GetHashCode null-check it. User_ID, by contrast,
		/// is compared and hashed without a check.
		/// </summary>
		[DataMember(Name="Adresstyp_ID")]
		public int? Adresstyp_ID { get; set; }

		[DataMember(Name="User_ID")]
		public int User_ID { get; set; }

		
				/// <summary>
		/// Returns the string presentation of the object
		/// </summary>
		/// <returns>String presentation of the object</returns>
		public override string ToString()
		{
			// Writes one CRLF-terminated line per property in declaration order, with User_ID
			// last. Null strings and a null Adresstyp_ID show as an empty value after their label.
			var sb = new StringBuilder();
			sb.Append("class stm_Users_Addresses {\r\n");
			sb.Append("  ID: ").Append(ID).Append("\r\n");
			sb.Append("  Anrede: ").Append(Anrede).Append("\r\n");
			sb.Append("  Vorname: ").Append(Vorname).Append("\r\n");
			sb.Append("  ZweiterVorname: ").Append(ZweiterVorname).Append("\r\n");
			sb.Append("  Nachname: ").Append(Nachname).Append("\r\n");
			sb.Append("  Suffix: ").Append(Suffix).Append("\r\n");
			sb.Append("  Firma: ").Append(Firma).Append("\r\n");
			sb.Append("  Strasse: ").Append(Strasse).Append("\r\n");
			sb.Append("  Stadt: ").Append(Stadt).Append("\r\n");
			sb.Append("  LandID: ").Append(LandID).Append("\r\n");
			sb.Append("  Plz: ").Append(Plz).Append("\r\n");
			sb.Append("  Telefon: ").Append(Telefon).Append("\r\n");
			sb.Append("  Fax: ").Append(Fax).Append("\r\n");
			sb.Append("  Steuernummer: ").Append(Steuernummer).Append("\r\n");
			sb.Append("  Adresstyp_ID: ").Append(Adresstyp_ID).Append("\r\n");
			sb.Append("  User_ID: ").Append(User_ID).Append("\r\n");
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
			// Null is never equal, and the same reference always is.
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// The exact type must match, so a derived-class instance never equals a base instance
			// and the relation stays symmetric.
			if (obj.GetType() != GetType()) return false;
			return this.Equals((stm_Users_Addresses)obj);
		}

		/// <summary>
		/// Returns true if objects are equal
		/// </summary>
		/// <param name="other">Other object to be compared</param>
		/// <returns>Boolean</returns>
		public bool Equals(stm_Users_Addresses other)
		{
			if (ReferenceEquals(null, other)) return false;
			if (ReferenceEquals(this, other)) return true;
			// Each nullable pair matches when == holds, which includes both being null, or when
			// this side is non-null and Equals agrees. Strings compare ordinally and
			// case-sensitively, so "Berlin" and "berlin" differ. ID and User_ID are ints and need
			// no null guard. Two copies of an address with different IDs are unequal even when
			// every other field matches.
			return 
				(
					this.ID == other.ID ||
					this.ID.Equals(other.ID)
				) && 
				(
					this.Anrede == other.Anrede ||
					this.Anrede != null &&
					this.Anrede.Equals(other.Anrede)
				) && 
				(
					this.Vorname == other.Vorname ||
					this.Vorname != null &&
					this.Vorname.Equals(other.Vorname)
				) && 
				(
					this.ZweiterVorname == other.ZweiterVorname ||
					this.ZweiterVorname != null &&
					this.ZweiterVorname.Equals(other.ZweiterVorname)
				) && 
				(
					this.Nachname == other.Nachname ||
					this.Nachname != null &&
					this.Nachname.Equals(other.Nachname)
				) && 
				(
					this.Suffix == other.Suffix ||
					this.Suffix != null &&
					this.Suffix.Equals(other.Suffix)
				) && 
				(
					this.Firma == other.Firma ||
					this.Firma != null &&
					this.Firma.Equals(other.Firma)
				) && 
				(
					this.Strasse == other.Strasse ||
					this.Strasse != null &&
					this.Strasse.Equals(other.Strasse)
				) && 
				(
					this.Stadt == other.Stadt ||
					this.Stadt != null &&
					this.Stadt.Equals(other.Stadt)
				) && 
				(
					this.LandID == other.LandID ||
					this.LandID != null &&
					this.LandID.Equals(other.LandID)
				) && 
				(
					this.Plz == other.Plz ||
					this.Plz != null &&
					this.Plz.Equals(other.Plz)
				) && 
				(
					this.Telefon == other.Telefon ||
					this.Telefon != null &&
					this.Telefon.Equals(other.Telefon)
				) && 
				(
					this.Fax == other.Fax ||
					this.Fax != null &&
					this.Fax.Equals(other.Fax)
				) && 
				(
					this.Steuernummer == other.Steuernummer ||
					this.Steuernummer != null &&
					this.Steuernummer.Equals(other.Steuernummer)
				) && 
				(
					this.Adresstyp_ID == other.Adresstyp_ID ||
					this.Adresstyp_ID != null &&
					this.Adresstyp_ID.Equals(other.Adresstyp_ID)
				) && 
				(
					this.User_ID == other.User_ID ||
					this.User_ID.Equals(other.User_ID)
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
				// Seed 41, then hash = hash*59 + the field's hash for each property. For example,
				// ID 3 gives 2419+3 = 2422; with all strings and Adresstyp_ID null, User_ID 7 then
				// gives 2422*59+7 = 142905.
				int hash = 41;
				// Suitable nullity checks etc, of course :)
								hash = hash * 59 + this.ID.GetHashCode();
								// Null properties are skipped and leave the hash unchanged,
								// consistent with Equals treating two nulls as equal.
								if (this.Anrede != null)
					hash = hash * 59 + this.Anrede.GetHashCode();
				
								if (this.Vorname != null)
					hash = hash * 59 + this.Vorname.GetHashCode();
				
								if (this.ZweiterVorname != null)
					hash = hash * 59 + this.ZweiterVorname.GetHashCode();
				
								if (this.Nachname != null)
					hash = hash * 59 + this.Nachname.GetHashCode();
				
								if (this.Suffix != null)
					hash = hash * 59 + this.Suffix.GetHashCode();
				
								if (this.Firma != null)
					hash = hash * 59 + this.Firma.GetHashCode();
				
								if (this.Strasse != null)
					hash = hash * 59 + this.Strasse.GetHashCode();
				
								if (this.Stadt != null)
					hash = hash * 59 + this.Stadt.GetHashCode();
				
								if (this.LandID != null)
					hash = hash * 59 + this.LandID.GetHashCode();
				
								if (this.Plz != null)
					hash = hash * 59 + this.Plz.GetHashCode();
				
								if (this.Telefon != null)
					hash = hash * 59 + this.Telefon.GetHashCode();
				
								if (this.Fax != null)
					hash = hash * 59 + this.Fax.GetHashCode();
				
								if (this.Steuernummer != null)
					hash = hash * 59 + this.Steuernummer.GetHashCode();
				
								if (this.Adresstyp_ID != null)
					hash = hash * 59 + this.Adresstyp_ID.GetHashCode();
				
								// Always folded in, because an int cannot be null, and placed last
								// as in Equals.
								hash = hash * 59 + this.User_ID.GetHashCode();
				
				// Changing any property changes this value, so an address must stay unchanged
				// while it is in a hash set or serves as a dictionary key.
				return hash;
			}
		}

		#region Operators

		/// <summary>
		/// object.Equals handles null on either side before calling the override, so comparing with
		/// null never throws.
		/// </summary>
		public static bool operator ==(stm_Users_Addresses left, stm_Users_Addresses right)
		{
			return Equals(left, right);
		}

		public static bool operator !=(stm_Users_Addresses left, stm_Users_Addresses right)
		{
			return !Equals(left, right);
		}

		#endregion Operators

	}
}
