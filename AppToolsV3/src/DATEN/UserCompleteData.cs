/*
 * Holds one user's personal, membership, company and bank-flag data, together with that user's
 * address, role and module-role lists, as a data contract whose member names match the property
 * names. Instances start either empty or from the all-optional constructor, and every property
 * stays publicly settable afterwards. ToString writes a multi-line dump of every property. Equals
 * compares every property in a fixed order, and GetHashCode folds the same properties in that
 * order, so the two stay consistent; == and != route through that same comparison. Because hashing
 * reads mutable properties, an instance changed after it is placed in a hash-based collection may
 * no longer be found there.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace DATEN
{
    using System.Runtime.Serialization;

    /// <summary>
    /// represents stm.User, stm.Users_Addresse, stm.Roles_Modulth_Rolles
    /// </summary>
    [DataContract]
    public class UserCompleteData : IEquatable<UserCompleteData>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserCompleteData" /> class.
        /// </summary>
        public UserCompleteData() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserCompleteData" /> class.
        /// </summary>
        public UserCompleteData(int? id = default(int?), int? mrd_user_id = default(int?), string anrede = default(string), string vorname = default(string), string nachname = default(string), string email = default(string), string mitgliedsnr = default(string), string mitgliedsnrglobal = default(string), DateTime? geburtsdatum = default(DateTime?), string ring = default(string), string mitgliedschaft = default(string), int? bestaetigung = default(int?), int? kundenverifikation = default(int?), string magentogruppe = default(string), string steuernummer = default(string), string unternehmenstyp = default(string), string unternehmensposition = default(string), short? hatbankdaten = default(short?), string mrnr = default(string), List<stm_Users_Addresses> addresses = default(List<stm_Users_Addresses>), List<stm_User_Roles> roles = default(List<stm_User_Roles>), bool? hatbetrieb = default(bool?), List<ModulRollen> moduleroles = default(List<ModulRollen>))
        {
            // Every argument defaults to null, so callers can pass only the named values they
            // have; anything left out stays null, exactly as after the parameterless constructor.
            this.ID = id;
            this.MRD_User_ID = mrd_user_id;
            this.Anrede = anrede;
            this.Vorname = vorname;
            this.Nachname = nachname;
            this.Email = email;
            this.Mitgliedsnr = mitgliedsnr;
            this.MitgliedsnrGlobal = mitgliedsnrglobal;
            this.Geburtsdatum = geburtsdatum;
            this.Ring = ring;
            this.Mitgliedschaft = mitgliedschaft;
            this.Bestaetigung = bestaetigung;
            this.KundenVerifikation = kundenverifikation;
            this.MagentoGruppe = magentogruppe;
            this.Steuernummer = steuernummer;
            this.UnternehmensTyp = unternehmenstyp;
            this.UnternehmensPosition = unternehmensposition;
            this.HatBankdaten = hatbankdaten;
            this.MRNR = mrnr;
            // The three lists are stored as the caller's own list objects, so later changes the
            // caller makes to them show up here. Equals and GetHashCode treat lists by reference,
            // so two objects built from separate lists with identical items do not compare equal.
            this.Addresses = addresses;
            this.Roles = roles;
            this.HatBetrieb = hatbetrieb;
            this.ModuleRoles = moduleroles;
        }

        /// <summary>
        /// Gets or Sets ID
        /// </summary>
        [DataMember(Name = "ID")]
        public int? ID { get; set; }

        /// <summary>
        /// Gets or Sets MRD_User_ID
        /// </summary>
        [DataMember(Name = "MRD_User_ID")]
        public int? MRD_User_ID { get; set; }

        /// <summary>
        /// Gets or Sets Anrede
        /// </summary>
        [DataMember(Name = "Anrede")]
        public string Anrede { get; set; }

        /// <summary>
        /// Gets or Sets Vorname
        /// </summary>
        [DataMember(Name = "Vorname")]
        public string Vorname { get; set; }

        /// <summary>
        /// Gets or Sets Nachname
        /// </summary>
        [DataMember(Name = "Nachname")]
        public string Nachname { get; set; }

        /// <summary>
        /// Gets or Sets Email
        /// </summary>
        [DataMember(Name = "Email")]
        public string Email { get; set; }

        /// <summary>
        /// Gets or Sets Mitgliedsnr
        /// </summary>
        [DataMember(Name = "Mitgliedsnr")]
        public string Mitgliedsnr { get; set; }

        /// <summary>
        /// Gets or Sets MitgliedsnrGlobal
        /// </summary>
        [DataMember(Name = "MitgliedsnrGlobal")]
        public string MitgliedsnrGlobal { get; set; }

        /// <summary>
        /// Gets or Sets Geburtsdatum
        /// </summary>
        [DataMember(Name = "Geburtsdatum")]
        public DateTime? Geburtsdatum { get; set; }

        /// <summary>
        /// Gets or Sets Ring
        /// </summary>
        [DataMember(Name = "Ring")]
        public string Ring { get; set; }

        /// <summary>
        /// Gets or Sets Mitgliedschaft
        /// </summary>
        [DataMember(Name = "Mitgliedschaft")]
        public string Mitgliedschaft { get; set; }

        /// <summary>
        /// Gets or Sets Bestaetigung
        /// </summary>
        [DataMember(Name = "Bestaetigung")]
        public int? Bestaetigung { get; set; }

        /// <summary>
        /// Gets or Sets KundenVerifikation
        /// </summary>
        [DataMember(Name = "KundenVerifikation")]
        public int? KundenVerifikation { get; set; }

        /// <summary>
        /// Gets or Sets MagentoGruppe
        /// </summary>
        [DataMember(Name = "MagentoGruppe")]
        public string MagentoGruppe { get; set; }

        /// <summary>
        /// Gets or Sets Steuernummer
        /// </summary>
        [DataMember(Name = "Steuernummer")]
        public string Steuernummer { get; set; }

        /// <summary>
        /// Gets or Sets UnternehmensTyp
        /// </summary>
        [DataMember(Name = "UnternehmensTyp")]
        public string UnternehmensTyp { get; set; }

        /// <summary>
        /// Gets or Sets UnternehmensPosition
        /// </summary>
        [DataMember(Name = "UnternehmensPosition")]
        public string UnternehmensPosition { get; set; }

        /// <summary>
        /// Gets or Sets HatBankdaten
        /// </summary>
        [DataMember(Name = "HatBankdaten")]
        public short? HatBankdaten { get; set; }

        /// <summary>
        /// Gets or Sets MRNR
        /// </summary>
        [DataMember(Name = "MRNR")]
        public string MRNR { get; set; }

        /// <summary>
        /// Gets or Sets Addresses
        /// </summary>
        [DataMember(Name = "Addresses")]
        public List<stm_Users_Addresses> Addresses { get; set; }

        /// <summary>
        /// Gets or Sets Roles
        /// </summary>
        [DataMember(Name = "Roles")]
        public List<stm_User_Roles> Roles { get; set; }

        /// <summary>
        /// Gets or Sets HatBetrieb
        /// </summary>
        [DataMember(Name = "HatBetrieb")]
        public bool? HatBetrieb { get; set; }

        /// <summary>
        /// Gets or Sets ModuleRoles
        /// </summary>
        [DataMember(Name = "ModuleRoles")]
        public List<ModulRollen> ModuleRoles { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Each property goes on its own line with a two-space indent and a fixed \r\n ending
            // on every platform. A null value appends nothing, so an unset field shows as a bare
            // label such as "  Email: ".
            var sb = new StringBuilder();
            sb.Append("class UserCompleteData {\r\n");
            sb.Append("  ID: ").Append(ID).Append("\r\n");
            sb.Append("  MRD_User_ID: ").Append(MRD_User_ID).Append("\r\n");
            sb.Append("  Anrede: ").Append(Anrede).Append("\r\n");
            sb.Append("  Vorname: ").Append(Vorname).Append("\r\n");
            sb.Append("  Nachname: ").Append(Nachname).Append("\r\n");
            sb.Append("  Email: ").Append(Email).Append("\r\n");
            sb.Append("  Mitgliedsnr: ").Append(Mitgliedsnr).Append("\r\n");
            sb.Append("  MitgliedsnrGlobal: ").Append(MitgliedsnrGlobal).Append("\r\n");
            // The nullable date is appended through its ToString with no format, so its text
            // follows the current culture of the calling thread.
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
            sb.Append("  MRNR: ").Append(MRNR).Append("\r\n");
            // List<T> does not override ToString, so each list prints as its type name rather than
            // its items; inspect the lists directly to see their contents.
            sb.Append("  Addresses: ").Append(Addresses).Append("\r\n");
            sb.Append("  Roles: ").Append(Roles).Append("\r\n");
            sb.Append("  HatBetrieb: ").Append(HatBetrieb).Append("\r\n");
            sb.Append("  ModuleRoles: ").Append(ModuleRoles).Append("\r\n");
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
            // A null argument is never equal to an existing instance.
            if (obj == null)
                return false;
            // The same reference needs no type or field checks, so it returns before them.
            if (ReferenceEquals(this, obj))
                return true;
            // The exact runtime types must match, so an instance of a class derived from
            // UserCompleteData never equals a plain UserCompleteData even when every property
            // matches; this keeps a.Equals(b) and b.Equals(a) in agreement.
            if (obj.GetType() != GetType())
                return false;
            // After the type check this cast cannot fail; it selects the typed overload that does
            // the field comparison.
            return this.Equals((UserCompleteData)obj);
        }

        /// <summary>
        /// Returns true if UserCompleteData instances are equal
        /// </summary>
        /// <param name="other">Instance of UserCompleteData to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(UserCompleteData other)
        {
            // Casting to object makes this a plain reference test; writing other == null would
            // instead go through the overloaded == operator declared below.
            if ((object)other == null)
                return false;
            // The same instance matches itself, so all field comparisons are skipped.
            if (ReferenceEquals(this, other))
                return true;

            // Each clause reads as a == b || (a != null && a.Equals(b)) because && binds tighter
            // than ||. The first test treats two nulls as equal and already compares values for
            // the nullable numbers, date, bool and strings. For the three lists both tests compare
            // references, so lists match only when both are null or both are the same object.
            // Clauses run in order, and the first mismatch ends the evaluation with false.
            return

                (
                    this.ID == other.ID ||
                    this.ID != null &&
                    this.ID.Equals(other.ID)
                ) 
                &&
                (
                    this.MRD_User_ID == other.MRD_User_ID ||
                    this.MRD_User_ID != null &&
                    this.MRD_User_ID.Equals(other.MRD_User_ID)
                ) 
                &&
                (
                    this.Anrede == other.Anrede ||
                    this.Anrede != null &&
                    this.Anrede.Equals(other.Anrede)
                ) 
                &&
                (
                    this.Vorname == other.Vorname ||
                    this.Vorname != null &&
                    this.Vorname.Equals(other.Vorname)
                ) 
                &&
                (
                    this.Nachname == other.Nachname ||
                    this.Nachname != null &&
                    this.Nachname.Equals(other.Nachname)
                ) 
                &&
                (
                    this.Email == other.Email ||
                    this.Email != null &&
                    this.Email.Equals(other.Email)
                ) 
                &&
                (
                    this.Mitgliedsnr == other.Mitgliedsnr ||
                    this.Mitgliedsnr != null &&
                    this.Mitgliedsnr.Equals(other.Mitgliedsnr)
                ) 
                &&
                (
                    this.MitgliedsnrGlobal == other.MitgliedsnrGlobal ||
                    this.MitgliedsnrGlobal != null &&
                    this.MitgliedsnrGlobal.Equals(other.MitgliedsnrGlobal)
                ) 
                &&
                (
                    this.Geburtsdatum == other.Geburtsdatum ||
                    this.Geburtsdatum != null &&
                    this.Geburtsdatum.Equals(other.Geburtsdatum)
                ) 
                &&
                (
                    this.Ring == other.Ring ||
                    this.Ring != null &&
                    this.Ring.Equals(other.Ring)
                ) 
                &&
                (
                    this.Mitgliedschaft == other.Mitgliedschaft ||
                    this.Mitgliedschaft != null &&
                    this.Mitgliedschaft.Equals(other.Mitgliedschaft)
                ) 
                &&
                (
                    this.Bestaetigung == other.Bestaetigung ||
                    this.Bestaetigung != null &&
                    this.Bestaetigung.Equals(other.Bestaetigung)
                ) 
                &&
                (
                    this.KundenVerifikation == other.KundenVerifikation ||
                    this.KundenVerifikation != null &&
                    this.KundenVerifikation.Equals(other.KundenVerifikation)
                ) 
                &&
                (
                    this.MagentoGruppe == other.MagentoGruppe ||
                    this.MagentoGruppe != null &&
                    this.MagentoGruppe.Equals(other.MagentoGruppe)
                ) 
                &&
                (
                    this.Steuernummer == other.Steuernummer ||
                    this.Steuernummer != null &&
                    this.Steuernummer.Equals(other.Steuernummer)
                ) 
                &&
                (
                    this.UnternehmensTyp == other.UnternehmensTyp ||
                    this.UnternehmensTyp != null &&
                    this.UnternehmensTyp.Equals(other.UnternehmensTyp)
                ) 
                &&
                (
                    this.UnternehmensPosition == other.UnternehmensPosition ||
                    this.UnternehmensPosition != null &&
                    this.UnternehmensPosition.Equals(other.UnternehmensPosition)
                ) 
                &&
                (
                    this.HatBankdaten == other.HatBankdaten ||
                    this.HatBankdaten != null &&
                    this.HatBankdaten.Equals(other.HatBankdaten)
                ) 
                &&
                (
                    this.MRNR == other.MRNR ||
                    this.MRNR != null &&
                    this.MRNR.Equals(other.MRNR)
                ) 
                &&
                (
                    this.Addresses == other.Addresses ||
                    this.Addresses != null &&
                    this.Addresses.Equals(other.Addresses)
                ) 
                &&
                (
                    this.Roles == other.Roles ||
                    this.Roles != null &&
                    this.Roles.Equals(other.Roles)
                ) 
                &&
                (
                    this.HatBetrieb == other.HatBetrieb ||
                    this.HatBetrieb != null &&
                    this.HatBetrieb.Equals(other.HatBetrieb)
                ) 
                &&
                (
                    this.ModuleRoles == other.ModuleRoles ||
                    this.ModuleRoles != null &&
                    this.ModuleRoles.Equals(other.ModuleRoles)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Repeated multiplication by 59 soon passes int.MaxValue; unchecked lets the value
            // wrap silently even when the project turns on overflow checking.
            unchecked // Overflow is fine, just wrap
            {
                // Seed 41 is multiplied by 59 before each non-null property's hash is added, in
                // the same property order as Equals. Example: with only ID = 5 set, an int hashes
                // to its own value, so the result is 41 * 59 + 5 = 2424. Adding MRD_User_ID = 7
                // gives 2424 * 59 + 7 = 143023.
                int hash = 41;
                // A null property is skipped rather than mixed in as zero, so objects with
                // different properties set can collide. ID = 5 alone and MRD_User_ID = 5 alone
                // both give 2424. Equals still tells them apart.
                if (this.ID != null)
                    hash = hash * 59 + this.ID.GetHashCode();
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
                if (this.MitgliedsnrGlobal != null)
                    hash = hash * 59 + this.MitgliedsnrGlobal.GetHashCode();
                // A non-null nullable date hashes by its underlying DateTime value, so equal dates
                // give the same contribution.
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
                if (this.MRNR != null)
                    hash = hash * 59 + this.MRNR.GetHashCode();
                // List<T> does not override GetHashCode, so each list adds an identity-based
                // value. This matches the reference comparison in Equals. Two objects holding
                // different lists with identical items usually hash differently.
                if (this.Addresses != null)
                    hash = hash * 59 + this.Addresses.GetHashCode();
                if (this.Roles != null)
                    hash = hash * 59 + this.Roles.GetHashCode();
                if (this.HatBetrieb != null)
                    hash = hash * 59 + this.HatBetrieb.GetHashCode();
                if (this.ModuleRoles != null)
                    hash = hash * 59 + this.ModuleRoles.GetHashCode();
                return hash;
            }
        }

        #region Operators

        /// <summary>
        /// Inside the class, an unqualified two-argument Equals is the static object.Equals. It
        /// returns true for the same reference or for two nulls, and false when only one side is
        /// null. Otherwise it calls the Equals(object) override on left. So null == null is true,
        /// and neither side is dereferenced when it is null.
        /// </summary>
        public static bool operator ==(UserCompleteData left, UserCompleteData right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Defined as the exact negation of the same comparison used by ==, so the two operators
        /// always give opposite answers for the same pair.
        /// </summary>
        public static bool operator !=(UserCompleteData left, UserCompleteData right)
        {
            return !Equals(left, right);
        }

        #endregion Operators
    }
}
