using System;
using System.Linq;
using System.Runtime.Serialization;
using LiteDB;
using System.Text;
using System.Collections.Generic;

namespace DATEN
{
    /// <summary>
    /// Product entry whose LiteDB document key is Id. Id has no DataMember, so DataContract-based
    /// serializers leave it out. It also takes no part in Equals, GetHashCode or ToString: two
    /// entries with different Id but the same data compare equal.
    /// </summary>
    [DataContract]
    public class MRProdukt : IEquatable<MRProdukt>
    {
		
        #region Public Constructors


        /// <summary>
        /// Initializes a new instance of the <see cref="MRProdukt"/> class.
        /// </summary>
        public MRProdukt() { }


        /// <summary>
        /// Initializes a new instance of the <see cref="MRProdukt"/> class.
        /// </summary>
        /// <param name="mrnr">mainrunner dordenor-id.</param>
        /// <param name="mr_name">mainrunner Name.</param>
        /// <param name="gueltigvon">gueltigvon.</param>
        /// <param name="gueltigbis">gueltigbis.</param>
        /// <param name="id_produkt">Produkt-DordenorID.</param>
        /// <param name="produkt">Produkt Name.</param>
        /// <param name="sku">Produkt SKU.</param>
        /// <param name="id_produkttyp">Produkttyp-DordenorID.</param>
        /// <param name="produkttyp">Produkttyp Name.</param>
        /// <param name="notwendigedokumente">notwendigedokumente.</param>
        /// <param name="kontaktdaten">kontaktdaten.</param>
        public MRProdukt(int? mrnr, string mr_name, DateTime? gueltigvon, DateTime? gueltigbis, int? id_produkt, string produkt, string sku, int? id_produkttyp, string produkttyp, List<RechtlichesDokument> notwendigedokumente, prd_Kontaktdaten kontaktdaten)
        {
			
            // Eleven positional arguments, with int? and string parameters alternating. A swapped
            // pair such as id_produkt and id_produkttyp still compiles.
            MRNR = mrnr;
			
            MR_Name = mr_name;
			
            gueltigVon = gueltigvon;
			
            gueltigBis = gueltigbis;
			
            ID_Produkt = id_produkt;
			
            Produkt = produkt;
			
            SKU = sku;
			
            ID_ProduktTyp = id_produkttyp;
			
            Produkttyp = produkttyp;
			
            NotwendigeDokumente = notwendigedokumente;
			
            Kontaktdaten = kontaktdaten;
			
        }

        #endregion Public Constructors
		

        #region Properties


        /// <summary>
        /// mainrunner dordenor-id
        /// </summary>
        /// <value>mainrunner dordenor-id</value>
        [DataMember(Name="MRNR", EmitDefaultValue=true)]
        public int? MRNR { get; set; }
		
        /// <summary>
        /// mainrunner Name
        /// </summary>
        /// <value>mainrunner Name</value>
        [DataMember(Name="MR_Name", EmitDefaultValue=true)]
        public string MR_Name { get; set; }
		
        /// <summary>
        /// Gets or Sets gueltigVon
        /// </summary>
        [DataMember(Name="gueltigVon", EmitDefaultValue=true)]
        public DateTime? gueltigVon { get; set; }
		
        /// <summary>
        /// Gets or Sets gueltigBis
        /// </summary>
        [DataMember(Name="gueltigBis", EmitDefaultValue=true)]
        public DateTime? gueltigBis { get; set; }
		
        /// <summary>
        /// Produkt-DordenorID
        /// </summary>
        /// <value>Produkt-DordenorID</value>
        [DataMember(Name="ID_Produkt", EmitDefaultValue=true)]
        public int? ID_Produkt { get; set; }
		
        /// <summary>
        /// Produkt Name
        /// </summary>
        /// <value>Produkt Name</value>
        [DataMember(Name="Produkt", EmitDefaultValue=true)]
        public string Produkt { get; set; }
		
        /// <summary>
        /// Produkt SKU
        /// </summary>
        /// <value>Produkt SKU</value>
        [DataMember(Name="SKU", EmitDefaultValue=true)]
        public string SKU { get; set; }
		
        /// <summary>
        /// Produkttyp-DordenorID
        /// </summary>
        /// <value>Produkttyp-DordenorID</value>
        [DataMember(Name="ID_ProduktTyp", EmitDefaultValue=true)]
        public int? ID_ProduktTyp { get; set; }
		
        /// <summary>
        /// Produkttyp Name
        /// </summary>
        /// <value>Produkttyp Name</value>
        [DataMember(Name="Produkttyp", EmitDefaultValue=true)]
        public string Produkttyp { get; set; }
        /// <summary>
        /// Gets or Sets NotwendigeDokumente
        /// </summary>
        [DataMember(Name="NotwendigeDokumente", EmitDefaultValue=true)]
        public List<RechtlichesDokument> NotwendigeDokumente { get; set; }
        /// <summary>
        /// Gets or Sets Kontaktdaten
        /// </summary>
        [DataMember(Name="Kontaktdaten", EmitDefaultValue=true)]
        public prd_Kontaktdaten Kontaktdaten { get; set; }
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [BsonId]
        public int Id { get; set; }

        #endregion Properties


        #region Methods

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            
            var sb = new StringBuilder();
            sb.Append("class MRProdukt {\r\n");
            sb.Append("  MRNR: ").Append(MRNR).Append("\r\n");
            sb.Append("  MR_Name: ").Append(MR_Name).Append("\r\n");
            // DateTime? values are formatted with the current culture, so this text differs
            // between devices; null prints as an empty value.
            sb.Append("  gueltigVon: ").Append(gueltigVon).Append("\r\n");
            sb.Append("  gueltigBis: ").Append(gueltigBis).Append("\r\n");
            sb.Append("  ID_Produkt: ").Append(ID_Produkt).Append("\r\n");
            sb.Append("  Produkt: ").Append(Produkt).Append("\r\n");
            sb.Append("  SKU: ").Append(SKU).Append("\r\n");
            sb.Append("  ID_ProduktTyp: ").Append(ID_ProduktTyp).Append("\r\n");
            sb.Append("  Produkttyp: ").Append(Produkttyp).Append("\r\n");
            // List does not override ToString, so this line shows the list's type name, not the
            // documents. Kontaktdaten prints through its own ToString, followed by one more
            // "\r\n".
            sb.Append("  NotwendigeDokumente: ").Append(NotwendigeDokumente).Append("\r\n");
            sb.Append("  Kontaktdaten: ").Append(Kontaktdaten).Append("\r\n");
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
            if (obj.GetType() != GetType()) return false;
            // The type check keeps derived types unequal to this class.
            return Equals((MRProdukt)obj);
        }

        /// <summary>
        /// Returns true if two objects are equal
        /// </summary>
        /// <param name="other">Object to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(MRProdukt other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;

            // gueltigVon and gueltigBis compare by ticks only; DateTime ignores Kind, so a UTC and
            // a local value with equal ticks count as equal. List does not override Equals, so
            // NotwendigeDokumente matches only when both are null or the same instance; two
            // separate lists with equal documents do not match. Kontaktdaten uses its own type's
            // == and Equals.
            return 
                (
                    MRNR == other.MRNR ||
                    MRNR != null &&
                    MRNR.Equals(other.MRNR)
                ) && 
                (
                    MR_Name == other.MR_Name ||
                    MR_Name != null &&
                    MR_Name.Equals(other.MR_Name)
                ) && 
                (
                    gueltigVon == other.gueltigVon ||
                    gueltigVon != null &&
                    gueltigVon.Equals(other.gueltigVon)
                ) && 
                (
                    gueltigBis == other.gueltigBis ||
                    gueltigBis != null &&
                    gueltigBis.Equals(other.gueltigBis)
                ) && 
                (
                    ID_Produkt == other.ID_Produkt ||
                    ID_Produkt != null &&
                    ID_Produkt.Equals(other.ID_Produkt)
                ) && 
                (
                    Produkt == other.Produkt ||
                    Produkt != null &&
                    Produkt.Equals(other.Produkt)
                ) && 
                (
                    SKU == other.SKU ||
                    SKU != null &&
                    SKU.Equals(other.SKU)
                ) && 
                (
                    ID_ProduktTyp == other.ID_ProduktTyp ||
                    ID_ProduktTyp != null &&
                    ID_ProduktTyp.Equals(other.ID_ProduktTyp)
                ) && 
                (
                    Produkttyp == other.Produkttyp ||
                    Produkttyp != null &&
                    Produkttyp.Equals(other.Produkttyp)
                ) && 
                (
                    NotwendigeDokumente == other.NotwendigeDokumente ||
                    NotwendigeDokumente != null && other.NotwendigeDokumente != null &&
                    NotwendigeDokumente.SequenceEqual(other.NotwendigeDokumente)
                ) && 
                (
                    Kontaktdaten == other.Kontaktdaten ||
                    Kontaktdaten != null &&
                    Kontaktdaten.Equals(other.Kontaktdaten)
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
                // 41, then times 59 per non-null field. Only MRNR = 7 set gives 41 * 59 + 7 =
                // 2426, since an int hashes to its own value. The list adds its count, consistent
                // with the element-wise comparison in Equals.
                int hash = 41;
                
                if (MRNR != null)
                    hash = hash * 59 + MRNR.GetHashCode();
                
                if (MR_Name != null)
                    hash = hash * 59 + MR_Name.GetHashCode();
                
                if (gueltigVon != null)
                    hash = hash * 59 + gueltigVon.GetHashCode();
                
                if (gueltigBis != null)
                    hash = hash * 59 + gueltigBis.GetHashCode();
                
                if (ID_Produkt != null)
                    hash = hash * 59 + ID_Produkt.GetHashCode();
                
                if (Produkt != null)
                    hash = hash * 59 + Produkt.GetHashCode();
                
                if (SKU != null)
                    hash = hash * 59 + SKU.GetHashCode();
                
                if (ID_ProduktTyp != null)
                    hash = hash * 59 + ID_ProduktTyp.GetHashCode();
                
                if (Produkttyp != null)
                    hash = hash * 59 + Produkttyp.GetHashCode();
                
                if (NotwendigeDokumente != null)
                    hash = hash * 59 + NotwendigeDokumente.Count;
                
                if (Kontaktdaten != null)
                    hash = hash * 59 + Kontaktdaten.GetHashCode();
                
                return hash;
            }
        }

        #endregion Methods
		

        #region Operators

        #pragma warning disable 1591

        public static bool operator ==(MRProdukt left, MRProdukt right)
        {
            // Object.Equals covers null on either side before Equals(object) runs.
            return Object.Equals(left, right);
        }

        public static bool operator !=(MRProdukt left, MRProdukt right)
        {
            return !Object.Equals(left, right);
        }

        #pragma warning restore 1591

        #endregion Operators

    }//class
}//namespace
