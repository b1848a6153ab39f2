/*
 * Holds a flat record of fourteen values, thirteen strings and one nullable int, which a
 * DataContract serializer reads and writes under names identical to the property names. The full
 * constructor copies its arguments into the properties one to one. The parameterless constructor
 * leaves every property null, for the serializer or an object initializer to fill. Equality,
 * hashing, the operators and ToString all walk the same fourteen properties in the same order, so
 * a new property has to be added to each of them to keep equal objects hashing alike.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

namespace DATEN
{
    /// <summary>
    /// EmitDefaultValue is true on every member, so null properties are written out as null entries
    /// rather than left out of the serialized form.
    /// </summary>
    [DataContract]
    public class MRServiceInfoResponse : IEquatable<MRServiceInfoResponse>
    {
		
        #region Public Constructors


        /// <summary>
        /// Initializes a new instance of the <see cref="MRServiceInfoResponse"/> class.
        /// </summary>
        public MRServiceInfoResponse() { }


        /// <summary>
        /// Initializes a new instance of the <see cref="MRServiceInfoResponse"/> class.
        /// </summary>
        /// <param name="mrnr">mrnr.</param>
        /// <param name="mrname">mrname.</param>
        /// <param name="strasse">strasse.</param>
        /// <param name="hausnummer">hausnummer.</param>
        /// <param name="plz">plz.</param>
        /// <param name="ort">ort.</param>
        /// <param name="email">email.</param>
        /// <param name="telefon">telefon.</param>
        /// <param name="landwirtberechnung">landwirtberechnung.</param>
        /// <param name="hotlinetelefon">hotlinetelefon.</param>
        /// <param name="hotlineemail">hotlineemail.</param>
        /// <param name="hotlinehinweis1">hotlinehinweis1.</param>
        /// <param name="hotlinehinweis2">hotlinehinweis2.</param>
        /// <param name="hotlineansprechpartner">hotlineansprechpartner.</param>
        public MRServiceInfoResponse(string mrnr, string mrname, string strasse, string hausnummer, string plz, string ort, string email, string telefon, int? landwirtberechnung, string hotlinetelefon, string hotlineemail, string hotlinehinweis1, string hotlinehinweis2, string hotlineansprechpartner)
        {
			
            // No argument is checked, trimmed or converted: null, empty or malformed strings are
            // stored exactly as passed. The assignment order does not matter, since no property
            // reads another.
            MRNR = mrnr;
			
            MRName = mrname;
			
            Strasse = strasse;
			
            Hausnummer = hausnummer;
			
            Plz = plz;
			
            Ort = ort;
			
            EMail = email;
			
            Telefon = telefon;
			
            // This is the only non-string value. A null argument keeps the property null, and
            // Equals, GetHashCode and ToString each keep that case apart from zero.
            LandwirtBerechnung = landwirtberechnung;
			
            HotlineTelefon = hotlinetelefon;
			
            HotlineEMail = hotlineemail;
			
            HotlineHinweis1 = hotlinehinweis1;
			
            HotlineHinweis2 = hotlinehinweis2;
			
            // After the last assignment the object is fully populated, but every property stays
            // publicly settable, so later code can still change any of them.
            HotlineAnsprechpartner = hotlineansprechpartner;
			
        }

        #endregion Public Constructors
		

        #region Properties


        /// <summary>
        /// Gets or Sets MRNR
        /// </summary>
        [DataMember(Name="MRNR", EmitDefaultValue=true)]
        public string MRNR { get; set; }
		
        /// <summary>
        /// Gets or Sets MRName
        /// </summary>
        [DataMember(Name="MRName", EmitDefaultValue=true)]
        public string MRName { get; set; }
		
        /// <summary>
        /// Gets or Sets Strasse
        /// </summary>
        [DataMember(Name="Strasse", EmitDefaultValue=true)]
        public string Strasse { get; set; }
		
        /// <summary>
        /// Gets or Sets Hausnummer
        /// </summary>
        [DataMember(Name="Hausnummer", EmitDefaultValue=true)]
        public string Hausnummer { get; set; }
		
        /// <summary>
        /// Gets or Sets Plz
        /// </summary>
        [DataMember(Name="Plz", EmitDefaultValue=true)]
        public string Plz { get; set; }
		
        /// <summary>
        /// Gets or Sets Ort
        /// </summary>
        [DataMember(Name="Ort", EmitDefaultValue=true)]
        public string Ort { get; set; }
		
        /// <summary>
        /// Gets or Sets EMail
        /// </summary>
        [DataMember(Name="EMail", EmitDefaultValue=true)]
        public string EMail { get; set; }
		
        /// <summary>
        /// Gets or Sets Telefon
        /// </summary>
        [DataMember(Name="Telefon", EmitDefaultValue=true)]
        public string Telefon { get; set; }
		
        /// <summary>
        /// Gets or Sets LandwirtBerechnung
        /// </summary>
        [DataMember(Name="LandwirtBerechnung", EmitDefaultValue=true)]
        public int? LandwirtBerechnung { get; set; }
		
        /// <summary>
        /// Gets or Sets HotlineTelefon
        /// </summary>
        [DataMember(Name="HotlineTelefon", EmitDefaultValue=true)]
        public string HotlineTelefon { get; set; }
		
        /// <summary>
        /// Gets or Sets HotlineEMail
        /// </summary>
        [DataMember(Name="HotlineEMail", EmitDefaultValue=true)]
        public string HotlineEMail { get; set; }
		
        /// <summary>
        /// Gets or Sets HotlineHinweis1
        /// </summary>
        [DataMember(Name="HotlineHinweis1", EmitDefaultValue=true)]
        public string HotlineHinweis1 { get; set; }
		
        /// <summary>
        /// Gets or Sets HotlineHinweis2
        /// </summary>
        [DataMember(Name="HotlineHinweis2", EmitDefaultValue=true)]
        public string HotlineHinweis2 { get; set; }
		
        /// <summary>
        /// Gets or Sets HotlineAnsprechpartner
        /// </summary>
        [DataMember(Name="HotlineAnsprechpartner", EmitDefaultValue=true)]
        public string HotlineAnsprechpartner { get; set; }

        #endregion Properties


        #region Methods

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            
            // Builds one labelled line per property, each ending in CRLF. A null property yields
            // its label followed directly by the line break, because StringBuilder.Append of a
            // null string or a null boxed int? appends nothing. An empty string prints the same
            // way, so the text cannot tell null and empty apart.
            var sb = new StringBuilder();
            sb.Append("class MRServiceInfoResponse {\r\n");
            sb.Append("  MRNR: ").Append(MRNR).Append("\r\n");
            sb.Append("  MRName: ").Append(MRName).Append("\r\n");
            sb.Append("  Strasse: ").Append(Strasse).Append("\r\n");
            sb.Append("  Hausnummer: ").Append(Hausnummer).Append("\r\n");
            sb.Append("  Plz: ").Append(Plz).Append("\r\n");
            sb.Append("  Ort: ").Append(Ort).Append("\r\n");
            sb.Append("  EMail: ").Append(EMail).Append("\r\n");
            sb.Append("  Telefon: ").Append(Telefon).Append("\r\n");
            // The nullable int is appended through its boxed value: LandwirtBerechnung = 5 gives "
            // LandwirtBerechnung: 5", while null gives the label alone.
            sb.Append("  LandwirtBerechnung: ").Append(LandwirtBerechnung).Append("\r\n");
            sb.Append("  HotlineTelefon: ").Append(HotlineTelefon).Append("\r\n");
            sb.Append("  HotlineEMail: ").Append(HotlineEMail).Append("\r\n");
            sb.Append("  HotlineHinweis1: ").Append(HotlineHinweis1).Append("\r\n");
            sb.Append("  HotlineHinweis2: ").Append(HotlineHinweis2).Append("\r\n");
            sb.Append("  HotlineAnsprechpartner: ").Append(HotlineAnsprechpartner).Append("\r\n");
            // The closing brace line also ends in CRLF, so the returned text always ends with a
            // line break.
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
            // The null test comes first so that the GetType call below cannot throw.
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires an exact runtime type match, so an instance of a derived class never equals
            // one of this class, which keeps Equals symmetric. It also guarantees that the cast on
            // the next line cannot fail.
            if (obj.GetType() != GetType()) return false;
            return Equals((MRServiceInfoResponse)obj);
        }

        /// <summary>
        /// Returns true if two objects are equal
        /// </summary>
        /// <param name="other">Object to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(MRServiceInfoResponse other)
        {
            // This == is the overloaded operator defined below. It goes through Object.Equals,
            // which answers for a null operand without calling back into this method, so the test
            // does not recurse.
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;

            // Each clause holds when both sides are null or carry the same value. For strings, ==
            // compares contents ordinally and case-sensitively, so "Abc" and "abc" differ. For the
            // nullable int, null never equals 0. All fourteen clauses must hold, and && stops at
            // the first mismatch.
            return 
                (
                    MRNR == other.MRNR ||
                    MRNR != null &&
                    MRNR.Equals(other.MRNR)
                ) && 
                (
                    MRName == other.MRName ||
                    MRName != null &&
                    MRName.Equals(other.MRName)
                ) && 
                (
                    Strasse == other.Strasse ||
                    Strasse != null &&
                    Strasse.Equals(other.Strasse)
                ) && 
                (
                    Hausnummer == other.Hausnummer ||
                    Hausnummer != null &&
                    Hausnummer.Equals(other.Hausnummer)
                ) && 
                (
                    Plz == other.Plz ||
                    Plz != null &&
                    Plz.Equals(other.Plz)
                ) && 
                (
                    Ort == other.Ort ||
                    Ort != null &&
                    Ort.Equals(other.Ort)
                ) && 
                (
                    EMail == other.EMail ||
                    EMail != null &&
                    EMail.Equals(other.EMail)
                ) && 
                (
                    Telefon == other.Telefon ||
                    Telefon != null &&
                    Telefon.Equals(other.Telefon)
                ) && 
                (
                    LandwirtBerechnung == other.LandwirtBerechnung ||
                    LandwirtBerechnung != null &&
                    LandwirtBerechnung.Equals(other.LandwirtBerechnung)
                ) && 
                (
                    HotlineTelefon == other.HotlineTelefon ||
                    HotlineTelefon != null &&
                    HotlineTelefon.Equals(other.HotlineTelefon)
                ) && 
                (
                    HotlineEMail == other.HotlineEMail ||
                    HotlineEMail != null &&
                    HotlineEMail.Equals(other.HotlineEMail)
                ) && 
                (
                    HotlineHinweis1 == other.HotlineHinweis1 ||
                    HotlineHinweis1 != null &&
                    HotlineHinweis1.Equals(other.HotlineHinweis1)
                ) && 
                (
                    HotlineHinweis2 == other.HotlineHinweis2 ||
                    HotlineHinweis2 != null &&
                    HotlineHinweis2.Equals(other.HotlineHinweis2)
                ) && 
                (
                    HotlineAnsprechpartner == other.HotlineAnsprechpartner ||
                    HotlineAnsprechpartner != null &&
                    HotlineAnsprechpartner.Equals(other.HotlineAnsprechpartner)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Without this block, a build with overflow checking enabled would throw once the
            // running product leaves the int range, which takes only a few multiplications by 59.
            unchecked // Overflow is fine, just wrap
            {
                // Starts at 41, then for each non-null property in declaration order multiplies by
                // 59 and adds that property's hash. With only LandwirtBerechnung = 3 set the
                // result is 41 * 59 + 3 = 2422, since an int hashes to its own value. With every
                // property null it stays 41.
                int hash = 41;
                
                // Skipping nulls keeps the hash consistent with Equals, which treats two nulls as
                // equal. The result does not record which properties were null, so objects set in
                // different positions can collide; Equals still separates them.
                if (MRNR != null)
                    hash = hash * 59 + MRNR.GetHashCode();
                
                if (MRName != null)
                    hash = hash * 59 + MRName.GetHashCode();
                
                if (Strasse != null)
                    hash = hash * 59 + Strasse.GetHashCode();
                
                if (Hausnummer != null)
                    hash = hash * 59 + Hausnummer.GetHashCode();
                
                if (Plz != null)
                    hash = hash * 59 + Plz.GetHashCode();
                
                if (Ort != null)
                    hash = hash * 59 + Ort.GetHashCode();
                
                if (EMail != null)
                    hash = hash * 59 + EMail.GetHashCode();
                
                if (Telefon != null)
                    hash = hash * 59 + Telefon.GetHashCode();
                
                // A value of 0 still multiplies by 59 and adds 0, so LandwirtBerechnung = 0 hashes
                // differently from null, matching Equals.
                if (LandwirtBerechnung != null)
                    hash = hash * 59 + LandwirtBerechnung.GetHashCode();
                
                if (HotlineTelefon != null)
                    hash = hash * 59 + HotlineTelefon.GetHashCode();
                
                if (HotlineEMail != null)
                    hash = hash * 59 + HotlineEMail.GetHashCode();
                
                if (HotlineHinweis1 != null)
                    hash = hash * 59 + HotlineHinweis1.GetHashCode();
                
                if (HotlineHinweis2 != null)
                    hash = hash * 59 + HotlineHinweis2.GetHashCode();
                
                if (HotlineAnsprechpartner != null)
                    hash = hash * 59 + HotlineAnsprechpartner.GetHashCode();
                
                // The properties are mutable, so changing one after the object is placed in a
                // hashed collection changes this value, and the entry can no longer be found.
                // String hash codes are not guaranteed stable between processes, so the result is
                // only meaningful within one run.
                return hash;
            }
        }

        #endregion Methods
		

        #region Operators

        #pragma warning disable 1591

        /// <summary>
        /// Object.Equals returns true for the same reference or two nulls and false when exactly
        /// one side is null. Otherwise it calls the virtual Equals(object) above, so both operators
        /// accept null on either side without throwing.
        /// </summary>
        public static bool operator ==(MRServiceInfoResponse left, MRServiceInfoResponse right)
        {
            return Object.Equals(left, right);
        }

        public static bool operator !=(MRServiceInfoResponse left, MRServiceInfoResponse right)
        {
            // Defined as the exact negation of ==, so the two operators never disagree.
            return !Object.Equals(left, right);
        }

        #pragma warning restore 1591

        #endregion Operators

    }//class
}//namespace
