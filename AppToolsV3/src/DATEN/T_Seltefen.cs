/*
 * Maps one record keyed by MRNR as a data-contract type whose MRNR property also carries
 * ServiceStack's primary-key annotation, and gives it value semantics over every property. The ==
 * and != operators call object.Equals, which settles nulls and then calls the Equals(object)
 * override; that override demands the exact runtime type before the typed Equals walks every
 * property in declaration order. GetHashCode folds the same properties in the same order, and
 * ToString lists them one per line, so a new property takes part in equality, hashing or the text
 * form only where it is added to each of those members.
 */
namespace DATEN {
    using System.Runtime.Serialization;
    using System;
    using System.Text;

    /// <summary>
    /// 
    /// </summary>
    [DataContract]
    public class T_Seltefen : IEquatable<T_Seltefen> {
        /// <summary>
        /// Initializes a new instance of the <see cref="T_Seltefen" /> class.
        /// </summary>
        public T_Seltefen() { }

        /// <summary>
        /// Sets only the key; every other property stays null until assigned. An instance built
        /// this way equals a stored record only if every other property of that record is null too.
        /// </summary>
        public T_Seltefen(string mrnr) {
            MRNR = mrnr;
        }

        /// <summary>
        /// MRNR is the key for ServiceStack's data annotations, yet Equals and GetHashCode use
        /// every property, so two instances with the same MRNR but any other differing value are
        /// unequal and usually hash apart.
        /// </summary>
        [ServiceStack.DataAnnotations.PrimaryKey, DataMember(Name = "MRNR")]
        public string MRNR { get; set; }

        /// <summary>
        /// Each DataMember name equals its property name, so the serialized member name is fixed by
        /// the attribute and survives a property rename.
        /// </summary>
        [DataMember(Name = "MRName")]
        public string MRName { get; set; }


        [DataMember(Name = "Ansprechpartner")]
        public string Ansprechpartner { get; set; }

        [DataMember(Name = "Strasse")]
        public string Strasse { get; set; }

        /// <summary>
        /// Hausnummer and Plz are strings, so leading zeros or letters after a number are kept
        /// verbatim and compared as text.
        /// </summary>
        [DataMember(Name = "Hausnummer")]
        public string Hausnummer { get; set; }

        [DataMember(Name = "Plz")]
        public string Plz { get; set; }

        [DataMember(Name = "Ort")]
        public string Ort { get; set; }

        /// <summary>
        /// Compared case-sensitively in Equals, so the same address written with different letter
        /// case makes two records unequal; HotlineEMail behaves the same way.
        /// </summary>
        [DataMember(Name = "EMail")]
        public string EMail { get; set; }

        [DataMember(Name = "Telefon")]
        public string Telefon { get; set; }

        /// <summary>
        /// This and the other int? properties below keep null apart from 0: in Equals, null against
        /// 0 fails both the lifted == and the null guard, and in GetHashCode a null is skipped
        /// while 0 still multiplies the running value by 59.
        /// </summary>
        [DataMember(Name = "NSBTeilnahme")]
        public int? NSBTeilnahme { get; set; }

        [DataMember(Name = "NSBVermittlungMR")]
        public int? NSBVermittlungMR { get; set; }

        [DataMember(Name = "NSBBenachrichtigungMR")]
        public int? NSBBenachrichtigungMR { get; set; }

        [DataMember(Name = "FutterboerseTeilnahme")]
        public int? FutterboerseTeilnahme { get; set; }

        [DataMember(Name = "FutterboerseVermittlungMR")]
        public int? FutterboerseVermittlungMR { get; set; }

        [DataMember(Name = "AbrufscheinTeilnahme")]
        public int? AbrufscheinTeilnahme { get; set; }

        [DataMember(Name = "LEKundenportalTeilnahme")]
        public int? LEKundenportalTeilnahme { get; set; }

        [DataMember(Name = "RISKTeilnahme")]
        public int? RISKTeilnahme { get; set; }

        [DataMember(Name = "DUEVTeilnahme")]
        public int? DUEVTeilnahme { get; set; }

        /// <summary>
        /// ErfUser with ErfDatum and AendUser with AendDatum are plain settable pairs; nothing in
        /// this class fills or updates them.
        /// </summary>
        [DataMember(Name = "ErfUser")]
        public string ErfUser { get; set; }

        /// <summary>
        /// DateTime equality compares ticks only, so two values with the same clock reading but a
        /// different DateTimeKind count as equal here.
        /// </summary>
        [DataMember(Name = "ErfDatum")]
        public System.DateTime? ErfDatum { get; set; }

        [DataMember(Name = "AendUser")]
        public string AendUser { get; set; }

        [DataMember(Name = "AendDatum")]
        public System.DateTime? AendDatum { get; set; }

        [DataMember(Name = "LandwirtBerechnung")]
        public int? LandwirtBerechnung { get; set; }

        [DataMember(Name = "LandwirtInserat")]
        public int? LandwirtInserat { get; set; }

        [DataMember(Name = "HotlineTelefon")]
        public string HotlineTelefon { get; set; }

        [DataMember(Name = "HotlineEMail")]
        public string HotlineEMail { get; set; }

        /// <summary>
        /// HotlineHinweis1 and HotlineHinweis2 are compared and hashed each in its own position, so
        /// swapping their texts makes two records unequal.
        /// </summary>
        [DataMember(Name = "HotlineHinweis1")]
        public string HotlineHinweis1 { get; set; }

        [DataMember(Name = "HotlineHinweis2")]
        public string HotlineHinweis2 { get; set; }

        [DataMember(Name = "HotlineAnsprechpartner")]
        public string HotlineAnsprechpartner { get; set; }

        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString() {
            var sb = new StringBuilder();
            // Lines end in CRLF and follow declaration order; null strings and null int? values
            // print as an empty value after the label.
            sb.Append("class T_Seltefen {\r\n");
            sb.Append("  MRNR: ").Append(MRNR).Append("\r\n");
            sb.Append("  MRName: ").Append(MRName).Append("\r\n");
            sb.Append("  Ansprechpartner: ").Append(Ansprechpartner).Append("\r\n");
            sb.Append("  Strasse: ").Append(Strasse).Append("\r\n");
            sb.Append("  Hausnummer: ").Append(Hausnummer).Append("\r\n");
            sb.Append("  Plz: ").Append(Plz).Append("\r\n");
            sb.Append("  Ort: ").Append(Ort).Append("\r\n");
            sb.Append("  EMail: ").Append(EMail).Append("\r\n");
            sb.Append("  Telefon: ").Append(Telefon).Append("\r\n");
            // int? values go through Append(object), so a null prints nothing while 0 prints "0",
            // which keeps the two apart in this text.
            sb.Append("  NSBTeilnahme: ").Append(NSBTeilnahme).Append("\r\n");
            sb.Append("  NSBVermittlungMR: ").Append(NSBVermittlungMR).Append("\r\n");
            sb.Append("  NSBBenachrichtigungMR: ").Append(NSBBenachrichtigungMR).Append("\r\n");
            sb.Append("  FutterboerseTeilnahme: ").Append(FutterboerseTeilnahme).Append("\r\n");
            sb.Append("  FutterboerseVermittlungMR: ").Append(FutterboerseVermittlungMR).Append("\r\n");
            sb.Append("  AbrufscheinTeilnahme: ").Append(AbrufscheinTeilnahme).Append("\r\n");
            sb.Append("  LEKundenportalTeilnahme: ").Append(LEKundenportalTeilnahme).Append("\r\n");
            sb.Append("  RISKTeilnahme: ").Append(RISKTeilnahme).Append("\r\n");
            sb.Append("  DUEVTeilnahme: ").Append(DUEVTeilnahme).Append("\r\n");
            sb.Append("  ErfUser: ").Append(ErfUser).Append("\r\n");
            // A DateTime is formatted by its own ToString, which follows the current culture, so
            // this text can differ between machines and is not a stable format to parse.
            sb.Append("  ErfDatum: ").Append(ErfDatum).Append("\r\n");
            sb.Append("  AendUser: ").Append(AendUser).Append("\r\n");
            sb.Append("  AendDatum: ").Append(AendDatum).Append("\r\n");
            sb.Append("  LandwirtBerechnung: ").Append(LandwirtBerechnung).Append("\r\n");
            sb.Append("  LandwirtInserat: ").Append(LandwirtInserat).Append("\r\n");
            sb.Append("  HotlineTelefon: ").Append(HotlineTelefon).Append("\r\n");
            sb.Append("  HotlineEMail: ").Append(HotlineEMail).Append("\r\n");
            sb.Append("  HotlineHinweis1: ").Append(HotlineHinweis1).Append("\r\n");
            sb.Append("  HotlineHinweis2: ").Append(HotlineHinweis2).Append("\r\n");
            sb.Append("  HotlineAnsprechpartner: ").Append(HotlineAnsprechpartner).Append("\r\n");
            sb.Append("}\r\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj) {
            // obj is typed object, so this == is a reference test, not the overloaded operator.
            if (obj == null) { return false; }
            if (ReferenceEquals(this, obj)) { return true; }
            // This requires the exact runtime type, so an instance of a derived class never equals
            // a T_Seltefen even with the same values. That keeps a.Equals(b) and b.Equals(a)
            // in agreement.
            if (obj.GetType() != GetType()) {
                return false;
            }

            // The cast succeeds because the exact-type test has already passed.
            return Equals((T_Seltefen)obj);
        }

        /// <summary>
        /// Returns true if T_Seltefen instances are equal
        /// </summary>
        /// <param name="other">Instance of T_Seltefen to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(T_Seltefen other) {
            // This == is the overloaded operator; it calls object.Equals(other, null), which
            // returns true for a null other straight away, so no recursion occurs.
            if (other == null) { return false; }
            if (ReferenceEquals(this, other)) { return true; }
            // The chain stops at the first differing property. For each, two nulls are equal and a
            // null against a value is unequal; strings compare ordinally, so MRNR "a1" and "A1"
            // make different records as far as this method is concerned.
            return
                (
                    MRNR == other.MRNR ||
                    MRNR != null &&
                    MRNR.Equals(other.MRNR)) &&
                (
                    MRName == other.MRName ||
                    MRName != null &&
                    MRName.Equals(other.MRName)) &&
                (
                    Ansprechpartner == other.Ansprechpartner ||
                    Ansprechpartner != null &&
                    Ansprechpartner.Equals(other.Ansprechpartner)) &&
                (
                    Strasse == other.Strasse ||
                    Strasse != null &&
                    Strasse.Equals(other.Strasse)) &&
                (
                    Hausnummer == other.Hausnummer ||
                    Hausnummer != null &&
                    Hausnummer.Equals(other.Hausnummer)) &&
                (
                    Plz == other.Plz ||
                    Plz != null &&
                    Plz.Equals(other.Plz)) &&
                (
                    Ort == other.Ort ||
                    Ort != null &&
                    Ort.Equals(other.Ort)) &&
                (
                    EMail == other.EMail ||
                    EMail != null &&
                    EMail.Equals(other.EMail)) &&
                (
                    Telefon == other.Telefon ||
                    Telefon != null &&
                    Telefon.Equals(other.Telefon)) &&
                (
                    NSBTeilnahme == other.NSBTeilnahme ||
                    NSBTeilnahme != null &&
                    NSBTeilnahme.Equals(other.NSBTeilnahme)) &&
                (
                    NSBVermittlungMR == other.NSBVermittlungMR ||
                    NSBVermittlungMR != null &&
                    NSBVermittlungMR.Equals(other.NSBVermittlungMR)) &&
                (
                    NSBBenachrichtigungMR == other.NSBBenachrichtigungMR ||
                    NSBBenachrichtigungMR != null &&
                    NSBBenachrichtigungMR.Equals(other.NSBBenachrichtigungMR)) &&
                (
                    FutterboerseTeilnahme == other.FutterboerseTeilnahme ||
                    FutterboerseTeilnahme != null &&
                    FutterboerseTeilnahme.Equals(other.FutterboerseTeilnahme)) &&
                (
                    FutterboerseVermittlungMR == other.FutterboerseVermittlungMR ||
                    FutterboerseVermittlungMR != null &&
                    FutterboerseVermittlungMR.Equals(other.FutterboerseVermittlungMR)) &&
                (
                    AbrufscheinTeilnahme == other.AbrufscheinTeilnahme ||
                    AbrufscheinTeilnahme != null &&
                    AbrufscheinTeilnahme.Equals(other.AbrufscheinTeilnahme)) &&
                (
                    LEKundenportalTeilnahme == other.LEKundenportalTeilnahme ||
                    LEKundenportalTeilnahme != null &&
                    LEKundenportalTeilnahme.Equals(other.LEKundenportalTeilnahme)) &&
                (
                    RISKTeilnahme == other.RISKTeilnahme ||
                    RISKTeilnahme != null &&
                    RISKTeilnahme.Equals(other.RISKTeilnahme)) &&
                (
                    DUEVTeilnahme == other.DUEVTeilnahme ||
                    DUEVTeilnahme != null &&
                    DUEVTeilnahme.Equals(other.DUEVTeilnahme)) &&
                (
                    ErfUser == other.ErfUser ||
                    ErfUser != null &&
                    ErfUser.Equals(other.ErfUser)) &&
                (
                    ErfDatum == other.ErfDatum ||
                    ErfDatum != null &&
                    ErfDatum.Equals(other.ErfDatum)) &&
                (
                    AendUser == other.AendUser ||
                    AendUser != null &&
                    AendUser.Equals(other.AendUser)) &&
                (
                    AendDatum == other.AendDatum ||
                    AendDatum != null &&
                    AendDatum.Equals(other.AendDatum)) &&
                (
                    LandwirtBerechnung == other.LandwirtBerechnung ||
                    LandwirtBerechnung != null &&
                    LandwirtBerechnung.Equals(other.LandwirtBerechnung)) &&
                (
                    LandwirtInserat == other.LandwirtInserat ||
                    LandwirtInserat != null &&
                    LandwirtInserat.Equals(other.LandwirtInserat)) &&
                (
                    HotlineTelefon == other.HotlineTelefon ||
                    HotlineTelefon != null &&
                    HotlineTelefon.Equals(other.HotlineTelefon)) &&
                (
                    HotlineEMail == other.HotlineEMail ||
                    HotlineEMail != null &&
                    HotlineEMail.Equals(other.HotlineEMail)) &&
                (
                    HotlineHinweis1 == other.HotlineHinweis1 ||
                    HotlineHinweis1 != null &&
                    HotlineHinweis1.Equals(other.HotlineHinweis1)) &&
                (
                    HotlineHinweis2 == other.HotlineHinweis2 ||
                    HotlineHinweis2 != null &&
                    HotlineHinweis2.Equals(other.HotlineHinweis2)) &&
                (
                    HotlineAnsprechpartner == other.HotlineAnsprechpartner ||
                    HotlineAnsprechpartner != null &&
                    HotlineAnsprechpartner.Equals(other.HotlineAnsprechpartner));
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode() {
            unchecked { // Overflow is fine, just wrap
                // Starts from 41 and, for each non-null property in declaration order, multiplies
                // by 59 and adds its hash; with only NSBTeilnahme = 1 set the result is 41 * 59 +
                // 1 = 2420, and with nothing set it is 41.
                int hash = 41;
                // Because the hash reads settable properties, changing any of them after the
                // instance was put in a hash set or used as a dictionary key leaves it filed under
                // the old hash, where lookups no longer find it.
                if (MRNR != null)
                    hash = hash * 59 + MRNR.GetHashCode();
                if (MRName != null)
                    hash = hash * 59 + MRName.GetHashCode();
                if (Ansprechpartner != null)
                    hash = hash * 59 + Ansprechpartner.GetHashCode();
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
                // A nullable int hashes to its value, so NSBTeilnahme = 0 gives hash * 59 + 0:
                // unlike null, it still shifts the result.
                if (NSBTeilnahme != null)
                    hash = hash * 59 + NSBTeilnahme.GetHashCode();
                if (NSBVermittlungMR != null)
                    hash = hash * 59 + NSBVermittlungMR.GetHashCode();
                if (NSBBenachrichtigungMR != null)
                    hash = hash * 59 + NSBBenachrichtigungMR.GetHashCode();
                if (FutterboerseTeilnahme != null)
                    hash = hash * 59 + FutterboerseTeilnahme.GetHashCode();
                if (FutterboerseVermittlungMR != null)
                    hash = hash * 59 + FutterboerseVermittlungMR.GetHashCode();
                if (AbrufscheinTeilnahme != null)
                    hash = hash * 59 + AbrufscheinTeilnahme.GetHashCode();
                if (LEKundenportalTeilnahme != null)
                    hash = hash * 59 + LEKundenportalTeilnahme.GetHashCode();
                if (RISKTeilnahme != null)
                    hash = hash * 59 + RISKTeilnahme.GetHashCode();
                if (DUEVTeilnahme != null)
                    hash = hash * 59 + DUEVTeilnahme.GetHashCode();
                if (ErfUser != null)
                    hash = hash * 59 + ErfUser.GetHashCode();
                // A DateTime hash, like its equality, ignores Kind, which keeps equal dates at
                // equal hashes.
                if (ErfDatum != null)
                    hash = hash * 59 + ErfDatum.GetHashCode();
                if (AendUser != null)
                    hash = hash * 59 + AendUser.GetHashCode();
                if (AendDatum != null)
                    hash = hash * 59 + AendDatum.GetHashCode();
                if (LandwirtBerechnung != null)
                    hash = hash * 59 + LandwirtBerechnung.GetHashCode();
                if (LandwirtInserat != null)
                    hash = hash * 59 + LandwirtInserat.GetHashCode();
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
                // After wrapping, the result can be negative, so callers should not expect a
                // non-negative hash.
                return hash;
            }
        }

        #region Operators
#pragma warning disable 1591

        /// <summary>
        /// object.Equals returns true for two nulls and false for one null, and otherwise asks
        /// left's Equals(object) override, so the operators follow the same exact-type rule.
        /// </summary>
        public static bool operator ==(T_Seltefen left, T_Seltefen right) {
            return Equals(left, right);
        }

        /// <summary>
        /// The exact negation of ==, so a != b is true whenever a == b is false, including when
        /// only one side is null.
        /// </summary>
        public static bool operator !=(T_Seltefen left, T_Seltefen right) {
            return !Equals(left, right);
        }

#pragma warning restore 1591
        #endregion Operators
    }
}
