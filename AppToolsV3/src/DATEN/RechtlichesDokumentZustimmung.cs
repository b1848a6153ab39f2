using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DATEN
{ 
  /// <summary>
  /// Record of a user's consent to a legal document. Only [DataMember] properties are serialized,
  /// under the names given there, and all of them may be unset.
  /// </summary>
  [DataContract]
  public class RechtlichesDokumentZustimmung : IEquatable<RechtlichesDokumentZustimmung>
  { 
    /// <summary>
    /// Initializes a new instance of the <see cref="RechtlichesDokumentZustimmung" /> class.
    /// </summary>
    public RechtlichesDokumentZustimmung() {}


    /// <summary>
    /// Initializes a new instance of the <see cref="RechtlichesDokumentZustimmung" /> class.
    /// </summary>
    public RechtlichesDokumentZustimmung(int? id, string useremail, string anwendung, int? rechtlichesdokument, DateTime? bestaetigtam)
    {
      ID = id;
      UserEmail = useremail;
      Anwendung = anwendung;
      // This holds an int, not a RechtlichesDokument instance.
      RechtlichesDokument = rechtlichesdokument;
      BestaetigtAm = bestaetigtam;
    }
        
    /// <summary>
    /// Gets or Sets ID
    /// </summary>
    [DataMember(Name="ID")]  
    public int? ID { get; set; }

    /// <summary>
    /// Gets or Sets UserEmail
    /// </summary>
    [DataMember(Name="UserEmail")]  
    public string UserEmail { get; set; }

    /// <summary>
    /// Gets or Sets Anwendung
    /// </summary>
    [DataMember(Name="Anwendung")]  
    public string Anwendung { get; set; }

    /// <summary>
    /// Gets or Sets RechtlichesDokument
    /// </summary>
    [DataMember(Name="RechtlichesDokument")]  
    public int? RechtlichesDokument { get; set; }

    /// <summary>
    /// Gets or Sets BestaetigtAm
    /// </summary>
    [DataMember(Name="BestaetigtAm")]  
    public DateTime? BestaetigtAm { get; set; }
    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString()
    {
      // Null values append nothing, so an unset field shows only its label. BestaetigtAm uses the
      // current culture's date format.
      var sb = new StringBuilder();
      sb.Append("class RechtlichesDokumentZustimmung {\r\n");
      sb.Append("  ID: ").Append(ID).Append("\r\n");
      sb.Append("  UserEmail: ").Append(UserEmail).Append("\r\n");
      sb.Append("  Anwendung: ").Append(Anwendung).Append("\r\n");
      sb.Append("  RechtlichesDokument: ").Append(RechtlichesDokument).Append("\r\n");
      sb.Append("  BestaetigtAm: ").Append(BestaetigtAm).Append("\r\n");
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
      return Equals((RechtlichesDokumentZustimmung)obj);
    }

    /// <summary>
    /// Returns true if RechtlichesDokumentZustimmung instances are equal
    /// </summary>
    /// <param name="other">Instance of RechtlichesDokumentZustimmung to be compared</param>
    /// <returns>Boolean</returns>
    public bool Equals(RechtlichesDokumentZustimmung other)
    {
      // The overloaded == ends in object.Equals, which handles null without recursing into this
      // method.
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      
      // Two nulls count as equal. UserEmail and Anwendung compare ordinally and case-sensitively,
      // so addresses that differ only in letter case are unequal.
      return 
        (
          ID == other.ID ||
          ID != null &&
          ID.Equals(other.ID)
        ) && 
        (
          UserEmail == other.UserEmail ||
          UserEmail != null &&
          UserEmail.Equals(other.UserEmail)
        ) && 
        (
          Anwendung == other.Anwendung ||
          Anwendung != null &&
          Anwendung.Equals(other.Anwendung)
        ) && 
        (
          RechtlichesDokument == other.RechtlichesDokument ||
          RechtlichesDokument != null &&
          RechtlichesDokument.Equals(other.RechtlichesDokument)
        ) && 
        (
          BestaetigtAm == other.BestaetigtAm ||
          BestaetigtAm != null &&
          BestaetigtAm.Equals(other.BestaetigtAm)
        );
    }

    /// <summary>
    /// Gets the hash code
    /// </summary>
    /// <returns>Hash code</returns>
    public override int GetHashCode()
    {
      // Each non-null field folds in as hashCode * 59 + field hash, with wraparound allowed. With
      // only RechtlichesDokument 3 set the result is 41 * 59 + 3 = 2422.
      unchecked // Overflow is fine, just wrap
      {
        var hashCode = 41;
        // A null field is skipped, consistent with Equals. All properties are settable, so
        // mutating a stored key changes its hash.
        if (this.ID != null)
        hashCode = hashCode * 59 + this.ID.GetHashCode();
        if (this.UserEmail != null)
        hashCode = hashCode * 59 + this.UserEmail.GetHashCode();
        if (this.Anwendung != null)
        hashCode = hashCode * 59 + this.Anwendung.GetHashCode();
        if (this.RechtlichesDokument != null)
        hashCode = hashCode * 59 + this.RechtlichesDokument.GetHashCode();
        if (this.BestaetigtAm != null)
        hashCode = hashCode * 59 + this.BestaetigtAm.GetHashCode();
        return hashCode;
      }
    }

    /// <summary>
    /// Equals
    /// </summary>
    /// <param name="left">Left</param>
    /// <param name="right">Right</param>
    public static bool operator ==(RechtlichesDokumentZustimmung left, RechtlichesDokumentZustimmung right)
    {
      // Null on either side is handled. Two nulls are equal.
      return Equals(left, right);
    }

    /// <summary>
    /// Not Equals
    /// </summary>
    /// <param name="left">Left</param>
    /// <param name="right">Right</param>
    public static bool operator !=(RechtlichesDokumentZustimmung left, RechtlichesDokumentZustimmung right)
    {
      return !Equals(left, right);
    }       
  }

}
