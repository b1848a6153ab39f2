using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DATEN
{ 
  /// <summary>
  /// Record of a legal document. Only [DataMember] properties are serialized, under the names given
  /// there. Every property is nullable, so a deserialized instance may have any of them unset.
  /// </summary>
  [DataContract]
  public class RechtlichesDokument : IEquatable<RechtlichesDokument>
  { 
    /// <summary>
    /// Initializes a new instance of the <see cref="RechtlichesDokument" /> class.
    /// </summary>
    public RechtlichesDokument() {}


    /// <summary>
    /// Initializes a new instance of the <see cref="RechtlichesDokument" /> class.
    /// </summary>
    public RechtlichesDokument(int? id, string mrnr, string art, string beschreibung, DateTime? erstelldatum, DateTime? gueltigab, int? version, bool? zustimmungerforderlich, List<FileMetaData> files, SeltefenFirmierung firmierung)
    {
      // Files and Firmierung keep the references passed in. Later changes to the caller's list or
      // object show up in this record.
      ID = id;
      MRNR = mrnr;
      Art = art;
      Beschreibung = beschreibung;
      Erstelldatum = erstelldatum;
      GueltigAb = gueltigab;
      Version = version;
      ZustimmungErforderlich = zustimmungerforderlich;
      Files = files;
      Firmierung = firmierung;
    }
        
    /// <summary>
    /// Gets or Sets ID
    /// </summary>
    [DataMember(Name="ID")]  
    public int? ID { get; set; }

    /// <summary>
    /// Gets or Sets MRNR
    /// </summary>
    [DataMember(Name="MRNR")]  
    public string MRNR { get; set; }

    /// <summary>
    /// Gets or Sets Art
    /// </summary>
    [DataMember(Name="Art")]  
    public string Art { get; set; }

    /// <summary>
    /// Gets or Sets Beschreibung
    /// </summary>
    [DataMember(Name="Beschreibung")]  
    public string Beschreibung { get; set; }

    /// <summary>
    /// Gets or Sets Erstelldatum
    /// </summary>
    [DataMember(Name="Erstelldatum")]  
    public DateTime? Erstelldatum { get; set; }

    /// <summary>
    /// Gets or Sets GueltigAb
    /// </summary>
    [DataMember(Name="GueltigAb")]  
    public DateTime? GueltigAb { get; set; }

    /// <summary>
    /// Gets or Sets Version
    /// </summary>
    [DataMember(Name="Version")]  
    public int? Version { get; set; }

    /// <summary>
    /// Gets or Sets ZustimmungErforderlich
    /// </summary>
    [DataMember(Name="ZustimmungErforderlich")]  
    public bool? ZustimmungErforderlich { get; set; }

    /// <summary>
    /// Gets or Sets Files
    /// </summary>
    [DataMember(Name="Files")]  
    public List<FileMetaData> Files { get; set; }

    /// <summary>
    /// Gets or Sets Firmierung
    /// </summary>
    [DataMember(Name="Firmierung")]  
    public SeltefenFirmierung Firmierung { get; set; }
    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString()
    {
      // Files and Firmierung are rendered by their own ToString. Null values append nothing, and
      // dates use the current culture.
      var sb = new StringBuilder();
      sb.Append("class RechtlichesDokument {\r\n");
      sb.Append("  ID: ").Append(ID).Append("\r\n");
      sb.Append("  MRNR: ").Append(MRNR).Append("\r\n");
      sb.Append("  Art: ").Append(Art).Append("\r\n");
      sb.Append("  Beschreibung: ").Append(Beschreibung).Append("\r\n");
      sb.Append("  Erstelldatum: ").Append(Erstelldatum).Append("\r\n");
      sb.Append("  GueltigAb: ").Append(GueltigAb).Append("\r\n");
      sb.Append("  Version: ").Append(Version).Append("\r\n");
      sb.Append("  ZustimmungErforderlich: ").Append(ZustimmungErforderlich).Append("\r\n");
      sb.Append("  Files: ").Append(Files).Append("\r\n");
      sb.Append("  Firmierung: ").Append(Firmierung).Append("\r\n");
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
      // An exact type match keeps Equals symmetric between base and derived types.
      if (obj.GetType() != GetType()) return false;
      return Equals((RechtlichesDokument)obj);
    }

    /// <summary>
    /// Returns true if RechtlichesDokument instances are equal
    /// </summary>
    /// <param name="other">Instance of RechtlichesDokument to be compared</param>
    /// <returns>Boolean</returns>
    public bool Equals(RechtlichesDokument other)
    {
      // The overloaded == reaches the static object.Equals, which tests for null without calling
      // back into this method.
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      
      // Two nulls count as equal, and a null against a value counts as unequal. Firmierung is
      // compared by SeltefenFirmierung.Equals, so its rule decides the result for that field.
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
          Art == other.Art ||
          Art != null &&
          Art.Equals(other.Art)
        ) && 
        (
          Beschreibung == other.Beschreibung ||
          Beschreibung != null &&
          Beschreibung.Equals(other.Beschreibung)
        ) && 
        (
          Erstelldatum == other.Erstelldatum ||
          Erstelldatum != null &&
          Erstelldatum.Equals(other.Erstelldatum)
        ) && 
        (
          GueltigAb == other.GueltigAb ||
          GueltigAb != null &&
          GueltigAb.Equals(other.GueltigAb)
        ) && 
        (
          Version == other.Version ||
          Version != null &&
          Version.Equals(other.Version)
        ) && 
        (
          ZustimmungErforderlich == other.ZustimmungErforderlich ||
          ZustimmungErforderlich != null &&
          ZustimmungErforderlich.Equals(other.ZustimmungErforderlich)
        ) && 
        (
          Files == other.Files ||
          Files != null && other.Files != null &&
          Files.SequenceEqual(other.Files)
        ) && 
        (
          Firmierung == other.Firmierung ||
          Firmierung != null &&
          Firmierung.Equals(other.Firmierung)
        );
    }

    /// <summary>
    /// Gets the hash code
    /// </summary>
    /// <returns>Hash code</returns>
    public override int GetHashCode()
    {
      // Each non-null field folds in as hashCode * 59 + field hash, with wraparound allowed. With
      // only ID 5 set the result is 41 * 59 + 5 = 2424.
      unchecked // Overflow is fine, just wrap
      {
        var hashCode = 41;
        // A null field is skipped, which matches Equals. Changing a property after the object is
        // used as a hash key makes it unfindable there.
        if (this.ID != null)
        hashCode = hashCode * 59 + this.ID.GetHashCode();
        if (this.MRNR != null)
        hashCode = hashCode * 59 + this.MRNR.GetHashCode();
        if (this.Art != null)
        hashCode = hashCode * 59 + this.Art.GetHashCode();
        if (this.Beschreibung != null)
        hashCode = hashCode * 59 + this.Beschreibung.GetHashCode();
        if (this.Erstelldatum != null)
        hashCode = hashCode * 59 + this.Erstelldatum.GetHashCode();
        if (this.GueltigAb != null)
        hashCode = hashCode * 59 + this.GueltigAb.GetHashCode();
        if (this.Version != null)
        hashCode = hashCode * 59 + this.Version.GetHashCode();
        if (this.ZustimmungErforderlich != null)
        hashCode = hashCode * 59 + this.ZustimmungErforderlich.GetHashCode();
        if (this.Files != null)
        hashCode = hashCode * 59 + this.Files.Count;
        if (this.Firmierung != null)
        hashCode = hashCode * 59 + this.Firmierung.GetHashCode();
        return hashCode;
      }
    }

    /// <summary>
    /// Equals
    /// </summary>
    /// <param name="left">Left</param>
    /// <param name="right">Right</param>
    public static bool operator ==(RechtlichesDokument left, RechtlichesDokument right)
    {
      // Handles null on either side. Two nulls are equal.
      return Equals(left, right);
    }

    /// <summary>
    /// Not Equals
    /// </summary>
    /// <param name="left">Left</param>
    /// <param name="right">Right</param>
    public static bool operator !=(RechtlichesDokument left, RechtlichesDokument right)
    {
      return !Equals(left, right);
    }       
  }

}
