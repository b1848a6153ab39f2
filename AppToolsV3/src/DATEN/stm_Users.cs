/*
 * Row model for a user record, mapped by ServiceStack OrmLite through its attributes and
 * serialised by the DataContract serializer under the names given in each DataMember. Value
 * equality covers every property, ID included. GetHashCode folds the same properties in the same
 * order, so objects that compare equal also give equal hashes. The == and != operators go through
 * object.Equals into the virtual override, so they compare by value rather than by reference.
 */
using System;
using ServiceStack.DataAnnotations;
using System.Runtime.Serialization;
using System.Text;

namespace DATEN {
	/// <summary>
	/// Only members marked DataMember take part in DataContract serialisation, and each Name fixes
	/// the wire name apart from the C# property name.
	/// </summary>
	[DataContract]
	public class stm_Users :  IEquatable<stm_Users>
	{
				
		/// <summary>
		/// Leaves ID at 0 and every other property null, so serialisers and OrmLite can create the
		/// object before filling in its values.
		/// </summary>
		public stm_Users() { }
		/// <summary>
		/// Sets only the key and leaves every other property null, for an object that refers to a
		/// row by its ID.
		/// </summary>
		public stm_Users(int id) {
			this.ID = id;
		}
		
		/// <summary>
		/// Primary key; with AutoIncrement, OrmLite leaves the value to the database when
		/// inserting.
		/// </summary>
		[DataMember(Name="ID")]
		[PrimaryKey]
		[AutoIncrement]
		public int ID { get; set; }

		[DataMember(Name="MRD_User_ID")]
		public int? MRD_User_ID { get; set; }

		[DataMember(Name="Anrede")]
		public string Anrede { get; set; }

		[DataMember(Name="Vorname")]
		public string Vorname { get; set; }

		[DataMember(Name="Nachname")]
		public string Nachname { get; set; }

		[DataMember(Name="Email")]
		public string Email { get; set; }

		[DataMember(Name="Mitgliedsnr")]
		public string Mitgliedsnr { get; set; }

		/// <summary>
		/// In Equals two dates match when their ticks match, because DateTime equality ignores
		/// Kind.
		/// </summary>
		[DataMember(Name="Geburtsdatum")]
		public DateTime? Geburtsdatum { get; set; }

		[DataMember(Name="Ring")]
		public string Ring { get; set; }

		[DataMember(Name="Mitgliedschaft")]
		public string Mitgliedschaft { get; set; }

		[DataMember(Name="Bestaetigung")]
		public int? Bestaetigung { get; set; }

		[DataMember(Name="KundenVerifikation")]
		public int? KundenVerifikation { get; set; }

		[DataMember(Name="MagentoGruppe")]
		public string MagentoGruppe { get; set; }

		[DataMember(Name="Steuernummer")]
		public string Steuernummer { get; set; }

		[DataMember(Name="UnternehmensTyp")]
		public string UnternehmensTyp { get; set; }

		[DataMember(Name="UnternehmensPosition")]
		public string UnternehmensPosition { get; set; }

		[DataMember(Name="HatBankdaten")]
		public short? HatBankdaten { get; set; }

		[DataMember(Name="access_token")]
		public string access_token { get; set; }

		[DataMember(Name="refresh_token")]
		public string refresh_token { get; set; }

		[DataMember(Name="MRNR")]
		public string MRNR { get; set; }

		
				/// <summary>
		/// Returns the string presentation of the object
		/// </summary>
		/// <returns>String presentation of the object</returns>
		public override string ToString()
		{
			// Writes one CRLF-terminated line per property in declaration order. A null property
			// appends nothing, so only its label shows, and Geburtsdatum is formatted with the
			// current culture.
			var sb = new StringBuilder();
			sb.Append("class stm_Users {\r\n");
			sb.Append("  ID: ").Append(ID).Append("\r\n");
			sb.Append("  MRD_User_ID: ").Append(MRD_User_ID).Append("\r\n");
			sb.Append("  Anrede: ").Append(Anrede).Append("\r\n");
			sb.Append("  Vorname: ").Append(Vorname).Append("\r\n");
			sb.Append("  Nachname: ").Append(Nachname).Append("\r\n");
			sb.Append("  Email: ").Append(Email).Append("\r\n");
			sb.Append("  Mitgliedsnr: ").Append(Mitgliedsnr).Append("\r\n");
			sb.Append("  Geburtsdatum: ").Append(Geburtsdatum).Append("\r\n");
			sb.Append("  Ring: ").Append(Ring).Append("\r\n");
			sb.Append("  Mitgliedschaft: ").Append(Mitgliedschaft).Append("\r\n");
			sb.Append("  Bestaetigung: ").Append(Bestaetigung).Append("\r\n");
			sb.Append("  KundenVerifikation: ").Append(KundenVerifikation).Append("\r\n");
			sb.Append("  MagentoGruppe: ").Append(MagentoGruppe).Append("\r\n");
			sb.Append("  Steuernummer: ").Append(Steuernummer).Append("\r\n");
			sb.Append("  UnternehmensTyp: ").Append(UnternehmensTyp).Append("\r\n");
			sb.Append("  UnternehmensPosition: ").Append(UnternehmensPosition).Append("\r\n");
			sb.Append("  HatBankdaten: ").Append(HatBankdaten).Append("\r\n");
			sb.Append("  access_token: ").Append(access_token).Append("\r\n");
			sb.Append("  refresh_token: ").Append(refresh_token).Append("\r\n");
			sb.Append("  MRNR: ").Append(MRNR).Append("\r\n");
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
			// A null argument is never equal, and the same reference is always equal.
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// The exact runtime type must match, so an instance of a derived class never equals a
			// stm_Users, which keeps the comparison symmetric.
			if (obj.GetType() != GetType()) return false;
			return this.Equals((stm_Users)obj);
		}

		/// <summary>
		/// Returns true if objects are equal
		/// </summary>
		/// <param name="other">Other object to be compared</param>
		/// <returns>Boolean</returns>
		public bool Equals(stm_Users other)
		{
			if (ReferenceEquals(null, other)) return false;
			if (ReferenceEquals(this, other)) return true;
			return 
				(
					this.ID == other.ID ||
					this.ID.Equals(other.ID)
				) && 
				(
					this.MRD_User_ID == other.MRD_User_ID ||
					this.MRD_User_ID != null &&
					this.MRD_User_ID.Equals(other.MRD_User_ID)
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
					this.Nachname == other.Nachname ||
					this.Nachname != null &&
					this.Nachname.Equals(other.Nachname)
				) && 
				(
					this.Email == other.Email ||
					this.Email != null &&
					this.Email.Equals(other.Email)
				) && 
				(
					this.Mitgliedsnr == other.Mitgliedsnr ||
					this.Mitgliedsnr != null &&
					this.Mitgliedsnr.Equals(other.Mitgliedsnr)
				) && 
				(
					this.Geburtsdatum == other.Geburtsdatum ||
					this.Geburtsdatum != null &&
					this.Geburtsdatum.Equals(other.Geburtsdatum)
				) && 
				(
					this.Ring == other.Ring ||
					this.Ring != null &&
					this.Ring.Equals(other.Ring)
				) && 
				(
					this.Mitgliedschaft == other.Mitgliedschaft ||
					this.Mitgliedschaft != null &&
					this.Mitgliedschaft.Equals(other.Mitgliedschaft)
				) && 
				(
					this.Bestaetigung == other.Bestaetigung ||
					this.Bestaetigung != null &&
					this.Bestaetigung.Equals(other.Bestaetigung)
				) && 
				(
					this.KundenVerifikation == other.KundenVerifikation ||
					this.KundenVerifikation != null &&
					this.KundenVerifikation.Equals(other.KundenVerifikation)
				) && 
				(
					this.MagentoGruppe == other.MagentoGruppe ||
					this.MagentoGruppe != null &&
					this.MagentoGruppe.Equals(other.MagentoGruppe)
				) && 
				(
					this.Steuernummer == other.Steuernummer ||
					this.Steuernummer != null &&
					this.Steuernummer.Equals(other.Steuernummer)
				) && 
				(
					this.UnternehmensTyp == other.UnternehmensTyp ||
					this.UnternehmensTyp != null &&
					this.UnternehmensTyp.Equals(other.UnternehmensTyp)
				) && 
				(
					this.UnternehmensPosition == other.UnternehmensPosition ||
					this.UnternehmensPosition != null &&
					this.UnternehmensPosition.Equals(other.UnternehmensPosition)
				) && 
				(
					this.HatBankdaten == other.HatBankdaten ||
					this.HatBankdaten != null &&
					this.HatBankdaten.Equals(other.HatBankdaten)
				) && 
				(
					this.access_token == other.access_token ||
					this.access_token != null &&
					this.access_token.Equals(other.access_token)
				) && 
				(
					this.refresh_token == other.refresh_token ||
					this.refresh_token != null &&
					this.refresh_token.Equals(other.refresh_token)
				) && 
				(
					this.MRNR == other.MRNR ||
					this.MRNR != null &&
					this.MRNR.Equals(other.MRNR)
				);
		}

		/// <summary>
		/// Gets the hash code
		/// </summary>
		/// <returns>Hash code</returns>
		public override int GetHashCode()
		{
			// Lets the multiply-add wrap around on overflow instead of throwing if the project
			// compiles with overflow checking.
			unchecked // Overflow is fine, just wrap
			{
				// Starts at 41, then for each property multiplies by 59 and adds that property's
				// hash. For example, ID 5 gives 41*59+5 = 2424, and MRD_User_ID 2 then gives
				// 2424*59+2 = 143018.
				int hash = 41;
				// Suitable nullity checks etc, of course :)
								hash = hash * 59 + this.ID.GetHashCode();
								// A null property is skipped and leaves the running hash
								// unchanged. Equal objects still hash alike because Equals treats
								// two nulls as a match.
								if (this.MRD_User_ID != null)
					hash = hash * 59 + this.MRD_User_ID.GetHashCode();
				
								if (this.Anrede != null)
					hash = hash * 59 + this.Anrede.GetHashCode();
				
								if (this.Vorname != null)
					hash = hash * 59 + this.Vorname.GetHashCode();
				
								if (this.Nachname != null)
					hash = hash * 59 + this.Nachname.GetHashCode();
				
								if (this.Email != null)
					hash = hash * 59 + this.Email.GetHashCode();
				
								if (this.Mitgliedsnr != null)
					hash = hash * 59 + this.Mitgliedsnr.GetHashCode();
				
								if (this.Geburtsdatum != null)
					hash = hash * 59 + this.Geburtsdatum.GetHashCode();
				
								if (this.Ring != null)
					hash = hash * 59 + this.Ring.GetHashCode();
				
								if (this.Mitgliedschaft != null)
					hash = hash * 59 + this.Mitgliedschaft.GetHashCode();
				
								if (this.Bestaetigung != null)
					hash = hash * 59 + this.Bestaetigung.GetHashCode();
				
								if (this.KundenVerifikation != null)
					hash = hash * 59 + this.KundenVerifikation.GetHashCode();
				
								if (this.MagentoGruppe != null)
					hash = hash * 59 + this.MagentoGruppe.GetHashCode();
				
								if (this.Steuernummer != null)
					hash = hash * 59 + this.Steuernummer.GetHashCode();
				
								if (this.UnternehmensTyp != null)
					hash = hash * 59 + this.UnternehmensTyp.GetHashCode();
				
								if (this.UnternehmensPosition != null)
					hash = hash * 59 + this.UnternehmensPosition.GetHashCode();
				
								if (this.HatBankdaten != null)
					hash = hash * 59 + this.HatBankdaten.GetHashCode();
				
								if (this.access_token != null)
					hash = hash * 59 + this.access_token.GetHashCode();
				
								if (this.refresh_token != null)
					hash = hash * 59 + this.refresh_token.GetHashCode();
				
								if (this.MRNR != null)
					hash = hash * 59 + this.MRNR.GetHashCode();
				
				// The result depends on mutable properties, so an instance must not change while
				// it is a key in a hashed collection, or it can no longer be found.
				return hash;
			}
		}

		#region Operators

		/// <summary>
		/// object.Equals returns true for two null references and false when only one is null;
		/// otherwise it calls the Equals(object) override, so this operator never throws on null.
		/// </summary>
		public static bool operator ==(stm_Users left, stm_Users right)
		{
			return Equals(left, right);
		}

		/// <summary>
		/// Exact negation of ==, which keeps the two operators consistent.
		/// </summary>
		public static bool operator !=(stm_Users left, stm_Users right)
		{
			return !Equals(left, right);
		}

		#endregion Operators

	}
}
