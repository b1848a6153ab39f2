/*
 * Holds one stm_Betrieb record: an int ID key plus nullable ints, strings, a double and DateTimes,
 * mapped for data-contract serialization and for ServiceStack as an auto-increment primary key.
 * Equality is by value over every property. Equals(object) checks for null, the same instance and
 * the exact runtime type, then hands off to the typed Equals. GetHashCode folds the same
 * properties, skipping nulls, so equal records hash alike. The == and != operators run through the
 * static object.Equals, which sorts out nulls before calling the override. ToString writes every
 * property on its own line.
 */
using System;
using System.Linq;
using System.Text;

using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace DATEN
{ 
    /// <summary>
    /// The contract is opt-in: DataContractSerializer, and Newtonsoft.Json for a type marked like
    /// this, take only members with DataMember. A new property therefore needs DataMember to be
    /// serialized. It must also be added by hand to ToString, Equals and GetHashCode, or those
    /// three will ignore it.
    /// </summary>
    [DataContract]
    public class stm_Betrieb : IEquatable<stm_Betrieb>
    {
        /// <summary>
        /// Leaves ID at 0 and every other property null. Serializers and mappers can use it to
        /// build an empty instance and then set properties one by one.
        /// </summary>
        public stm_Betrieb()
        {

        }
        /// <summary>
        /// Sets only the key. All other properties stay null, so two instances built with the same
        /// id compare equal until one of them is changed.
        /// </summary>
        public stm_Betrieb(int id)
        {
            ID = id;
        }
        
        /// <summary>
        /// The explicit Name fixes the serialized key, so renaming the C# property does not change
        /// the wire format. The ServiceStack attributes mark ID as the table key whose value the
        /// database generates. ID is a plain int, so an instance that has not been stored has 0
        /// rather than null.
        /// </summary>
        [DataMember(Name="ID")]
        [ServiceStack.DataAnnotations.PrimaryKey]
        [ServiceStack.DataAnnotations.AutoIncrement]
        public int ID { get; set; }

        
        [DataMember(Name="ID_Bundesland")]
        public int? ID_Bundesland { get; set; }

        
        [DataMember(Name="ID_Regierungsbezirk")]
        public int? ID_Regierungsbezirk { get; set; }

        
        [DataMember(Name="ID_Owner")]
        public int? ID_Owner { get; set; }

        
        [DataMember(Name="ID_Debitor")]
        public int? ID_Debitor { get; set; }

        
        /// <summary>
        /// Strings are compared with ==, which is ordinal and case-sensitive. "Hauptstr." and
        /// "hauptstr." are therefore unequal, and so are values that differ only by trailing
        /// spaces.
        /// </summary>
        [DataMember(Name="Strasse")]
        public string Strasse { get; set; }

        
        [DataMember(Name="Hausnr")]
        public string Hausnr { get; set; }

        
        [DataMember(Name="PLZ")]
        public string PLZ { get; set; }

        
        [DataMember(Name="Ort")]
        public string Ort { get; set; }

        
        [DataMember(Name="EMail")]
        public string EMail { get; set; }

        
        [DataMember(Name="Mitgliedsnr")]
        public string Mitgliedsnr { get; set; }

        
        [DataMember(Name="Betriebsnr")]
        public string Betriebsnr { get; set; }

        
        [DataMember(Name="MRNR")]
        public int? MRNR { get; set; }

        
        [DataMember(Name="Telefon")]
        public string Telefon { get; set; }

        
        [DataMember(Name="Mobil")]
        public string Mobil { get; set; }

        
        [DataMember(Name="Vorname")]
        public string Vorname { get; set; }

        
        [DataMember(Name="Nachname")]
        public string Nachname { get; set; }

        
        [DataMember(Name="Anrede")]
        public string Anrede { get; set; }

        
        [DataMember(Name="Firma")]
        public string Firma { get; set; }

        
        /// <summary>
        /// The only floating-point property. In Equals, NaN == NaN is false, but the second clause
        /// uses double.Equals, which treats NaN as equal to NaN. Two records that both hold NaN
        /// here still compare equal and hash alike.
        /// </summary>
        [DataMember(Name="Flaeche")]
        public double? Flaeche { get; set; }

        
        [DataMember(Name="Fax")]
        public string Fax { get; set; }

        
        [DataMember(Name="Ortsteil")]
        public string Ortsteil { get; set; }

        
        /// <summary>
        /// DateTime equality and DateTime hashing compare ticks only. Two values with the same
        /// ticks but a different Kind (Utc and Local, say) count as equal here.
        /// </summary>
        [DataMember(Name="erstelltAm")]
        public DateTime? erstelltAm { get; set; }

        
        [DataMember(Name="erstelltDurch")]
        public int? erstelltDurch { get; set; }

        
        [DataMember(Name="geaendertAm")]
        public DateTime? geaendertAm { get; set; }

        
        [DataMember(Name="geaenderDurch")]
        public int? geaenderDurch { get; set; }

        
        [DataMember(Name="geloeschtAm")]
        public DateTime? geloeschtAm { get; set; }

        
        [DataMember(Name="geloeschtDurch")]
        public int? geloeschtDurch { get; set; }

        
        [DataMember(Name="InvekosImport")]
        public int? InvekosImport { get; set; }

        
        [DataMember(Name="InvekosImportAm")]
        public DateTime? InvekosImportAm { get; set; }

        
        [DataMember(Name="Zuweisung")]
        public string Zuweisung { get; set; }

        
        [DataMember(Name="MRFreigabe")]
        public int? MRFreigabe { get; set; }

        
        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Each Append(value) on a null string or an empty nullable adds nothing, so a missing
            // value shows as the label followed directly by the line break.
            var sb = new StringBuilder();
            sb.Append("class stm_Betrieb {\r\n");
            
            // Numbers and DateTimes are formatted by their own ToString, which follows the current
            // culture. For example, Flaeche 1.5 may print as "1,5" under a German culture.
            sb.Append("  ID: ").Append(ID).Append("\r\n");
            
            sb.Append("  ID_Bundesland: ").Append(ID_Bundesland).Append("\r\n");
            
            sb.Append("  ID_Regierungsbezirk: ").Append(ID_Regierungsbezirk).Append("\r\n");
            
            sb.Append("  ID_Owner: ").Append(ID_Owner).Append("\r\n");
            
            sb.Append("  ID_Debitor: ").Append(ID_Debitor).Append("\r\n");
            
            sb.Append("  Strasse: ").Append(Strasse).Append("\r\n");
            
            sb.Append("  Hausnr: ").Append(Hausnr).Append("\r\n");
            
            sb.Append("  PLZ: ").Append(PLZ).Append("\r\n");
            
            sb.Append("  Ort: ").Append(Ort).Append("\r\n");
            
            sb.Append("  EMail: ").Append(EMail).Append("\r\n");
            
            sb.Append("  Mitgliedsnr: ").Append(Mitgliedsnr).Append("\r\n");
            
            sb.Append("  Betriebsnr: ").Append(Betriebsnr).Append("\r\n");
            
            sb.Append("  MRNR: ").Append(MRNR).Append("\r\n");
            
            sb.Append("  Telefon: ").Append(Telefon).Append("\r\n");
            
            sb.Append("  Mobil: ").Append(Mobil).Append("\r\n");
            
            sb.Append("  Vorname: ").Append(Vorname).Append("\r\n");
            
            sb.Append("  Nachname: ").Append(Nachname).Append("\r\n");
            
            sb.Append("  Anrede: ").Append(Anrede).Append("\r\n");
            
            sb.Append("  Firma: ").Append(Firma).Append("\r\n");
            
            sb.Append("  Flaeche: ").Append(Flaeche).Append("\r\n");
            
            sb.Append("  Fax: ").Append(Fax).Append("\r\n");
            
            sb.Append("  Ortsteil: ").Append(Ortsteil).Append("\r\n");
            
            sb.Append("  erstelltAm: ").Append(erstelltAm).Append("\r\n");
            
            sb.Append("  erstelltDurch: ").Append(erstelltDurch).Append("\r\n");
            
            sb.Append("  geaendertAm: ").Append(geaendertAm).Append("\r\n");
            
            sb.Append("  geaenderDurch: ").Append(geaenderDurch).Append("\r\n");
            
            sb.Append("  geloeschtAm: ").Append(geloeschtAm).Append("\r\n");
            
            sb.Append("  geloeschtDurch: ").Append(geloeschtDurch).Append("\r\n");
            
            sb.Append("  InvekosImport: ").Append(InvekosImport).Append("\r\n");
            
            sb.Append("  InvekosImportAm: ").Append(InvekosImportAm).Append("\r\n");
            
            sb.Append("  Zuweisung: ").Append(Zuweisung).Append("\r\n");
            
            sb.Append("  MRFreigabe: ").Append(MRFreigabe).Append("\r\n");
            
            // The closing brace carries the same \r\n ending as the other lines, so the result
            // always ends with a line break.
            sb.Append("}\r\n");
            return sb.ToString();
        }
        
        /// <summary>
        /// Returns true if objects are element-wise equal
        /// and of the same type.
        /// </summary> 
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // Pattern-matching null test; it does not go through the overloaded == operator.
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requires the exact same runtime type, so a derived instance never equals a plain
            // stm_Betrieb. This keeps a.Equals(b) and b.Equals(a) in agreement.
            if (obj.GetType() != GetType())
                return false;

            // The cast cannot fail, because the type check above has just passed.
            return Equals((stm_Betrieb)obj);
        }

        /// <summary>
        /// Returns true if stm_Betrieb instances are equal
        /// </summary>
        /// <param name="other">Instance of stm_Betrieb to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(stm_Betrieb other)
        {
            // Mirrors the checks in Equals(object) for callers that reach this overload directly,
            // for example through IEquatable in generic collections.
            if (other is null)
                return false;
            if (ReferenceEquals(this, other))
                return true;

            // Each clause is true when both sides are null or both hold equal values. For Strasse,
            // "A" vs "A" gives true at ==. Null vs "A" fails == and then fails the null guard, so
            // it is false. "A" vs null fails == and then "A".Equals(null) returns false.
            // Evaluation stops at the first property that differs. ID takes part too, so identical
            // content under different IDs is unequal.
            return 
                (
                    ID == other.ID 
                    || ID.Equals(other.ID)
                ) && 
                (
                    ID_Bundesland == other.ID_Bundesland 
                    || ID_Bundesland != null &&
                    ID_Bundesland.Equals(other.ID_Bundesland)
                ) && 
                (
                    ID_Regierungsbezirk == other.ID_Regierungsbezirk 
                    || ID_Regierungsbezirk != null &&
                    ID_Regierungsbezirk.Equals(other.ID_Regierungsbezirk)
                ) && 
                (
                    ID_Owner == other.ID_Owner 
                    || ID_Owner != null &&
                    ID_Owner.Equals(other.ID_Owner)
                ) && 
                (
                    ID_Debitor == other.ID_Debitor 
                    || ID_Debitor != null &&
                    ID_Debitor.Equals(other.ID_Debitor)
                ) && 
                (
                    Strasse == other.Strasse 
                    || Strasse != null &&
                    Strasse.Equals(other.Strasse)
                ) && 
                (
                    Hausnr == other.Hausnr 
                    || Hausnr != null &&
                    Hausnr.Equals(other.Hausnr)
                ) && 
                (
                    PLZ == other.PLZ 
                    || PLZ != null &&
                    PLZ.Equals(other.PLZ)
                ) && 
                (
                    Ort == other.Ort 
                    || Ort != null &&
                    Ort.Equals(other.Ort)
                ) && 
                (
                    EMail == other.EMail 
                    || EMail != null &&
                    EMail.Equals(other.EMail)
                ) && 
                (
                    Mitgliedsnr == other.Mitgliedsnr 
                    || Mitgliedsnr != null &&
                    Mitgliedsnr.Equals(other.Mitgliedsnr)
                ) && 
                (
                    Betriebsnr == other.Betriebsnr 
                    || Betriebsnr != null &&
                    Betriebsnr.Equals(other.Betriebsnr)
                ) && 
                (
                    MRNR == other.MRNR 
                    || MRNR != null &&
                    MRNR.Equals(other.MRNR)
                ) && 
                (
                    Telefon == other.Telefon 
                    || Telefon != null &&
                    Telefon.Equals(other.Telefon)
                ) && 
                (
                    Mobil == other.Mobil 
                    || Mobil != null &&
                    Mobil.Equals(other.Mobil)
                ) && 
                (
                    Vorname == other.Vorname 
                    || Vorname != null &&
                    Vorname.Equals(other.Vorname)
                ) && 
                (
                    Nachname == other.Nachname 
                    || Nachname != null &&
                    Nachname.Equals(other.Nachname)
                ) && 
                (
                    Anrede == other.Anrede 
                    || Anrede != null &&
                    Anrede.Equals(other.Anrede)
                ) && 
                (
                    Firma == other.Firma 
                    || Firma != null &&
                    Firma.Equals(other.Firma)
                ) && 
                (
                    Flaeche == other.Flaeche 
                    || Flaeche != null &&
                    Flaeche.Equals(other.Flaeche)
                ) && 
                (
                    Fax == other.Fax 
                    || Fax != null &&
                    Fax.Equals(other.Fax)
                ) && 
                (
                    Ortsteil == other.Ortsteil 
                    || Ortsteil != null &&
                    Ortsteil.Equals(other.Ortsteil)
                ) && 
                (
                    erstelltAm == other.erstelltAm 
                    || erstelltAm != null &&
                    erstelltAm.Equals(other.erstelltAm)
                ) && 
                (
                    erstelltDurch == other.erstelltDurch 
                    || erstelltDurch != null &&
                    erstelltDurch.Equals(other.erstelltDurch)
                ) && 
                (
                    geaendertAm == other.geaendertAm 
                    || geaendertAm != null &&
                    geaendertAm.Equals(other.geaendertAm)
                ) && 
                (
                    geaenderDurch == other.geaenderDurch 
                    || geaenderDurch != null &&
                    geaenderDurch.Equals(other.geaenderDurch)
                ) && 
                (
                    geloeschtAm == other.geloeschtAm 
                    || geloeschtAm != null &&
                    geloeschtAm.Equals(other.geloeschtAm)
                ) && 
                (
                    geloeschtDurch == other.geloeschtDurch 
                    || geloeschtDurch != null &&
                    geloeschtDurch.Equals(other.geloeschtDurch)
                ) && 
                (
                    InvekosImport == other.InvekosImport 
                    || InvekosImport != null &&
                    InvekosImport.Equals(other.InvekosImport)
                ) && 
                (
                    InvekosImportAm == other.InvekosImportAm 
                    || InvekosImportAm != null &&
                    InvekosImportAm.Equals(other.InvekosImportAm)
                ) && 
                (
                    Zuweisung == other.Zuweisung 
                    || Zuweisung != null &&
                    Zuweisung.Equals(other.Zuweisung)
                ) && 
                (
                    MRFreigabe == other.MRFreigabe 
                    || MRFreigabe != null &&
                    MRFreigabe.Equals(other.MRFreigabe)
                );
        }
        /// <summary>
        /// Uses the same properties Equals compares, so equal records always give equal hashes. The
        /// value is built from mutable properties: a record changed after being added to a HashSet
        /// or used as a Dictionary key will no longer be found there.
        /// </summary>
        public override int GetHashCode()
        {
            // Repeated multiplication by 59 soon exceeds int range. unchecked makes the value wrap
            // around instead of throwing, even when the project enables overflow checking.
            unchecked // Overflow is fine, just wrap
            {
                // Worked example: with ID 5 and only ID_Bundesland 3 set, hash = 41*59+5 = 2424,
                // then 2424*59+3 = 143019. int hashes to its own value.
                int hash = 41;
                hash = hash * 59 + ID.GetHashCode();
                
                // A null property is skipped rather than given a placeholder. Equal records have
                // the same nulls, so they still produce the same sequence of steps.
                if (ID_Bundesland != null)
                 hash = hash * 59 + ID_Bundesland.GetHashCode();
                
                if (ID_Regierungsbezirk != null)
                 hash = hash * 59 + ID_Regierungsbezirk.GetHashCode();
                
                if (ID_Owner != null)
                 hash = hash * 59 + ID_Owner.GetHashCode();
                
                if (ID_Debitor != null)
                 hash = hash * 59 + ID_Debitor.GetHashCode();
                
                if (Strasse != null)
                 hash = hash * 59 + Strasse.GetHashCode();
                
                if (Hausnr != null)
                 hash = hash * 59 + Hausnr.GetHashCode();
                
                if (PLZ != null)
                 hash = hash * 59 + PLZ.GetHashCode();
                
                if (Ort != null)
                 hash = hash * 59 + Ort.GetHashCode();
                
                if (EMail != null)
                 hash = hash * 59 + EMail.GetHashCode();
                
                if (Mitgliedsnr != null)
                 hash = hash * 59 + Mitgliedsnr.GetHashCode();
                
                if (Betriebsnr != null)
                 hash = hash * 59 + Betriebsnr.GetHashCode();
                
                if (MRNR != null)
                 hash = hash * 59 + MRNR.GetHashCode();
                
                if (Telefon != null)
                 hash = hash * 59 + Telefon.GetHashCode();
                
                if (Mobil != null)
                 hash = hash * 59 + Mobil.GetHashCode();
                
                if (Vorname != null)
                 hash = hash * 59 + Vorname.GetHashCode();
                
                if (Nachname != null)
                 hash = hash * 59 + Nachname.GetHashCode();
                
                if (Anrede != null)
                 hash = hash * 59 + Anrede.GetHashCode();
                
                if (Firma != null)
                 hash = hash * 59 + Firma.GetHashCode();
                
                // double.GetHashCode returns one value for NaN, which matches Equals treating two
                // NaN areas as equal.
                if (Flaeche != null)
                 hash = hash * 59 + Flaeche.GetHashCode();
                
                if (Fax != null)
                 hash = hash * 59 + Fax.GetHashCode();
                
                if (Ortsteil != null)
                 hash = hash * 59 + Ortsteil.GetHashCode();
                
                if (erstelltAm != null)
                 hash = hash * 59 + erstelltAm.GetHashCode();
                
                if (erstelltDurch != null)
                 hash = hash * 59 + erstelltDurch.GetHashCode();
                
                if (geaendertAm != null)
                 hash = hash * 59 + geaendertAm.GetHashCode();
                
                if (geaenderDurch != null)
                 hash = hash * 59 + geaenderDurch.GetHashCode();
                
                if (geloeschtAm != null)
                 hash = hash * 59 + geloeschtAm.GetHashCode();
                
                if (geloeschtDurch != null)
                 hash = hash * 59 + geloeschtDurch.GetHashCode();
                
                if (InvekosImport != null)
                 hash = hash * 59 + InvekosImport.GetHashCode();
                
                if (InvekosImportAm != null)
                 hash = hash * 59 + InvekosImportAm.GetHashCode();
                
                if (Zuweisung != null)
                 hash = hash * 59 + Zuweisung.GetHashCode();
                
                if (MRFreigabe != null)
                 hash = hash * 59 + MRFreigabe.GetHashCode();
                
                // Returned as-is; it can be negative after wrapping.
                return hash;
            }
        }
        

        /// <summary>
        /// Inside the class, Equals(left, right) resolves to the static object.Equals. That method
        /// returns true for the same reference or two nulls, false if only one side is null, and
        /// otherwise calls the Equals(object) override above.
        /// </summary>
        public static bool operator ==(stm_Betrieb left, stm_Betrieb right) 
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Exact negation of ==, so each pair of instances gets exactly one of the two results,
        /// nulls included.
        /// </summary>
        public static bool operator !=(stm_Betrieb left, stm_Betrieb right)      
        {
            return !Equals(left, right);
        }
    }

}
