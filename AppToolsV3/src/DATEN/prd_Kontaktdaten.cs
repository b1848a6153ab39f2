using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ServiceStack.DataAnnotations;

namespace DATEN
{ 
  /// <summary>
  /// Contact record attached to a product. Only members marked [DataMember] are serialized, under
  /// the names given there, so renaming a C# property leaves the wire name unchanged. The ID
  /// attributes let ServiceStack OrmLite treat ID as the primary key and let the database assign it
  /// on insert.
  /// </summary>
  [DataContract]
  public class prd_Kontaktdaten : IEquatable<prd_Kontaktdaten>
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="prd_Kontaktdaten" /> class.
    /// </summary>
    public prd_Kontaktdaten() {}

    /// <summary>
    /// Initializes a new instance of the <see cref="prd_Kontaktdaten" /> class.
    /// </summary>
    /// <param name="id">ID.</param>
    /// <param name="mrnr">MRNR.</param>
    /// <param name="id_firmierung">ID_Firmierung.</param>
    /// <param name="id_produkt">ID_Produkt.</param>
    public prd_Kontaktdaten(int id, int mrnr, int id_firmierung, int id_produkt)
    {      
      // Only the four integer keys are set here. The text fields and audit stamps stay null until
      // they are assigned.
      this.ID = id;    
      this.MRNR = mrnr;    
      this.ID_Firmierung = id_firmierung;    
      this.ID_Produkt = id_produkt;    
    }
    
    
    /// <summary>
    /// Gets or Sets ID
    /// </summary>
    [DataMember(Name="ID")]  
    [PrimaryKey]
    [AutoIncrement]
    public int ID { get; set; }

    /// <summary>
    /// Gets or Sets MRNR
    /// </summary>
    [DataMember(Name="MRNR")]  
    public int MRNR { get; set; }

    /// <summary>
    /// Gets or Sets ID_Firmierung
    /// </summary>
    [DataMember(Name="ID_Firmierung")]  
    public int ID_Firmierung { get; set; }

    /// <summary>
    /// Gets or Sets ID_Produkt
    /// </summary>
    [DataMember(Name="ID_Produkt")]  
    public int ID_Produkt { get; set; }

    /// <summary>
    /// Gets or Sets Ansprechpartner
    /// </summary>
    [DataMember(Name="Ansprechpartner")]  
    public string Ansprechpartner { get; set; }

    /// <summary>
    /// Gets or Sets EMail
    /// </summary>
    [DataMember(Name="EMail")]  
    public string EMail { get; set; }

    /// <summary>
    /// Gets or Sets Telefon
    /// </summary>
    [DataMember(Name="Telefon")]  
    public string Telefon { get; set; }

    /// <summary>
    /// Gets or Sets Website
    /// </summary>
    [DataMember(Name="Website")]  
    public string Website { get; set; }

    /// <summary>
    /// Gets or Sets erstelltAm
    /// </summary>
    [DataMember(Name="erstelltAm")]  
    public DateTime? erstelltAm { get; set; }

    /// <summary>
    /// Gets or Sets erstelltDurch
    /// </summary>
    [DataMember(Name="erstelltDurch")]  
    public int? erstelltDurch { get; set; }

    /// <summary>
    /// Gets or Sets geaendertAm
    /// </summary>
    [DataMember(Name="geaendertAm")]  
    public DateTime? geaendertAm { get; set; }

    /// <summary>
    /// Gets or Sets geaendertDurch
    /// </summary>
    [DataMember(Name="geaendertDurch")]  
    public int? geaendertDurch { get; set; }

    /// <summary>
    /// Gets or Sets geloeschtAm
    /// </summary>
    [DataMember(Name="geloeschtAm")]  
    public DateTime? geloeschtAm { get; set; }

    /// <summary>
    /// Gets or Sets geloeschtDurch
    /// </summary>
    [DataMember(Name="geloeschtDurch")]  
    public int? geloeschtDurch { get; set; }
    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString()
    {
      // A null string or an unset nullable appends nothing, so an empty field shows only its
      // label. Dates use the current culture's format.
      var sb = new StringBuilder();
      sb.Append("class prd_Kontaktdaten {\r\n");
      sb.Append("  ID: ").Append(ID).Append("\r\n");
      sb.Append("  MRNR: ").Append(MRNR).Append("\r\n");
      sb.Append("  ID_Firmierung: ").Append(ID_Firmierung).Append("\r\n");
      sb.Append("  ID_Produkt: ").Append(ID_Produkt).Append("\r\n");
      sb.Append("  Ansprechpartner: ").Append(Ansprechpartner).Append("\r\n");
      sb.Append("  EMail: ").Append(EMail).Append("\r\n");
      sb.Append("  Telefon: ").Append(Telefon).Append("\r\n");
      sb.Append("  Website: ").Append(Website).Append("\r\n");
      sb.Append("  erstelltAm: ").Append(erstelltAm).Append("\r\n");
      sb.Append("  erstelltDurch: ").Append(erstelltDurch).Append("\r\n");
      sb.Append("  geaendertAm: ").Append(geaendertAm).Append("\r\n");
      sb.Append("  geaendertDurch: ").Append(geaendertDurch).Append("\r\n");
      sb.Append("  geloeschtAm: ").Append(geloeschtAm).Append("\r\n");
      sb.Append("  geloeschtDurch: ").Append(geloeschtDurch).Append("\r\n");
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
      // An exact type match keeps Equals symmetric: a derived-type instance never equals a base
      // instance, in either direction.
      if (obj.GetType() != GetType()) return false;
      return Equals((prd_Kontaktdaten)obj);
    }

    /// <summary>
    /// Returns true if prd_Kontaktdaten instances are equal
    /// </summary>
    /// <param name="other">Instance of prd_Kontaktdaten to be compared</param>
    /// <returns>Boolean</returns>
    public bool Equals(prd_Kontaktdaten other)
    {
      // This goes through the overloaded ==, which calls the static object.Equals. That method
      // checks references and nulls before calling back here, so the call does not recurse.
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      
      return 
        (
          ID == other.ID ||
          ID != null &&
          ID.Equals(other.ID)
        ) && 
        (
          MRNR == other.MRNR ||
          MRNR != null &&
          MRNR.Equals(other.MRNR)
        ) && 
        (
          ID_Firmierung == other.ID_Firmierung ||
          ID_Firmierung != null &&
          ID_Firmierung.Equals(other.ID_Firmierung)
        ) && 
        (
          ID_Produkt == other.ID_Produkt ||
          ID_Produkt != null &&
          ID_Produkt.Equals(other.ID_Produkt)
        ) && 
        (
          Ansprechpartner == other.Ansprechpartner ||
          Ansprechpartner != null &&
          Ansprechpartner.Equals(other.Ansprechpartner)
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
          Website == other.Website ||
          Website != null &&
          Website.Equals(other.Website)
        ) && 
        (
          erstelltAm == other.erstelltAm ||
          erstelltAm != null &&
          erstelltAm.Equals(other.erstelltAm)
        ) && 
        (
          erstelltDurch == other.erstelltDurch ||
          erstelltDurch != null &&
          erstelltDurch.Equals(other.erstelltDurch)
        ) && 
        (
          geaendertAm == other.geaendertAm ||
          geaendertAm != null &&
          geaendertAm.Equals(other.geaendertAm)
        ) && 
        (
          geaendertDurch == other.geaendertDurch ||
          geaendertDurch != null &&
          geaendertDurch.Equals(other.geaendertDurch)
        ) && 
        (
          geloeschtAm == other.geloeschtAm ||
          geloeschtAm != null &&
          geloeschtAm.Equals(other.geloeschtAm)
        ) && 
        (
          geloeschtDurch == other.geloeschtDurch ||
          geloeschtDurch != null &&
          geloeschtDurch.Equals(other.geloeschtDurch)
        );
    }

    /// <summary>
    /// Gets the hash code
    /// </summary>
    /// <returns>Hash code</returns>
    public override int GetHashCode()
    {
      // Each field in declaration order folds in as hashCode * 59 + field hash, and wraparound is
      // allowed. With ID 1 and the other ints 0: 41 * 59 + 1 = 2420, then 2420 * 59 + 0 = 142780,
      // and so on.
      unchecked // Overflow is fine, just wrap
      {
        var hashCode = 41;
        hashCode = hashCode * 59 + ID.GetHashCode();
        hashCode = hashCode * 59 + MRNR.GetHashCode();
        hashCode = hashCode * 59 + ID_Firmierung.GetHashCode();
        hashCode = hashCode * 59 + ID_Produkt.GetHashCode();
        // A null field is skipped rather than hashed, which matches Equals treating two nulls as
        // equal. Every hashed property is settable, so changing one after the object is stored in
        // a HashSet or used as a dictionary key makes it unfindable there.
        if (this.Ansprechpartner != null)
        hashCode = hashCode * 59 + this.Ansprechpartner.GetHashCode();
        if (this.EMail != null)
        hashCode = hashCode * 59 + this.EMail.GetHashCode();
        if (this.Telefon != null)
        hashCode = hashCode * 59 + this.Telefon.GetHashCode();
        if (this.Website != null)
        hashCode = hashCode * 59 + this.Website.GetHashCode();
        if (this.erstelltAm != null)
        hashCode = hashCode * 59 + this.erstelltAm.GetHashCode();
        if (this.erstelltDurch != null)
        hashCode = hashCode * 59 + this.erstelltDurch.GetHashCode();
        if (this.geaendertAm != null)
        hashCode = hashCode * 59 + this.geaendertAm.GetHashCode();
        if (this.geaendertDurch != null)
        hashCode = hashCode * 59 + this.geaendertDurch.GetHashCode();
        if (this.geloeschtAm != null)
        hashCode = hashCode * 59 + this.geloeschtAm.GetHashCode();
        if (this.geloeschtDurch != null)
        hashCode = hashCode * 59 + this.geloeschtDurch.GetHashCode();
        return hashCode;
      }
    }

    /// <summary>
    /// Equals
    /// </summary>
    /// <param name="left">Left</param>
    /// <param name="right">Right</param>
    public static bool operator ==(prd_Kontaktdaten left, prd_Kontaktdaten right)
    {
      // The static object.Equals accepts null on either side. Two null references give true, and
      // exactly one null gives false.
      return Equals(left, right);
    }

    /// <summary>
    /// Not Equals
    /// </summary>
    /// <param name="left">Left</param>
    /// <param name="right">Right</param>
    public static bool operator !=(prd_Kontaktdaten left, prd_Kontaktdaten right)
    {
      return !Equals(left, right);
    }       
  }

}
