/*
 * Holds a module name, an item id and six nullable permission flags, which a DataContract
 * serializer reads and writes under the property names. Each flag has three states, true, false
 * and null, and every method here keeps null apart from false. The constructor, ToString, Equals
 * and GetHashCode all handle the same eight properties in the same order, so a new property must
 * be added to each of them.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

namespace DATEN
{
    /// <summary>
    /// EmitDefaultValue is true on every member, so a null flag or string is written out as null
    /// instead of being omitted.
    /// </summary>
    [DataContract]
    public class ModulRollen : IEquatable<ModulRollen>
    {
		
        #region Public Constructors


        /// <summary>
        /// Initializes a new instance of the <see cref="ModulRollen"/> class.
        /// </summary>
        public ModulRollen() { }


        /// <summary>
        /// Initializes a new instance of the <see cref="ModulRollen"/> class.
        /// </summary>
        /// <param name="modul">modul.</param>
        /// <param name="itemid">itemid.</param>
        /// <param name="canread">canread.</param>
        /// <param name="cancreate">cancreate.</param>
        /// <param name="canupdate">canupdate.</param>
        /// <param name="candelete">candelete.</param>
        /// <param name="canmanage">canmanage.</param>
        /// <param name="canshare">canshare.</param>
        public ModulRollen(string modul, string itemid, bool? canread, bool? cancreate, bool? canupdate, bool? candelete, bool? canmanage, bool? canshare)
        {
			
            // Arguments are stored without checks. Passing null for a flag leaves it unset rather
            // than false.
            Modul = modul;
			
            ItemId = itemid;
			
            CanRead = canread;
			
            CanCreate = cancreate;
			
            CanUpdate = canupdate;
			
            CanDelete = candelete;
			
            CanManage = canmanage;
			
            CanShare = canshare;
			
        }

        #endregion Public Constructors
		

        #region Properties


        /// <summary>
        /// Gets or Sets Modul
        /// </summary>
        [DataMember(Name="Modul", EmitDefaultValue=true)]
        public string Modul { get; set; }
		
        /// <summary>
        /// Gets or Sets ItemId
        /// </summary>
        [DataMember(Name="ItemId", EmitDefaultValue=true)]
        public string ItemId { get; set; }
		
        /// <summary>
        /// Gets or Sets CanRead
        /// </summary>
        [DataMember(Name="CanRead", EmitDefaultValue=true)]
        public bool? CanRead { get; set; }
		
        /// <summary>
        /// Gets or Sets CanCreate
        /// </summary>
        [DataMember(Name="CanCreate", EmitDefaultValue=true)]
        public bool? CanCreate { get; set; }
		
        /// <summary>
        /// Gets or Sets CanUpdate
        /// </summary>
        [DataMember(Name="CanUpdate", EmitDefaultValue=true)]
        public bool? CanUpdate { get; set; }
		
        /// <summary>
        /// Gets or Sets CanDelete
        /// </summary>
        [DataMember(Name="CanDelete", EmitDefaultValue=true)]
        public bool? CanDelete { get; set; }
		
        /// <summary>
        /// Gets or Sets CanManage
        /// </summary>
        [DataMember(Name="CanManage", EmitDefaultValue=true)]
        public bool? CanManage { get; set; }
		
        /// <summary>
        /// Gets or Sets CanShare
        /// </summary>
        [DataMember(Name="CanShare", EmitDefaultValue=true)]
        public bool? CanShare { get; set; }

        #endregion Properties


        #region Methods

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            
            // Null flags print as an empty value after the label, while set flags print as True or
            // False, the default bool text.
            var sb = new StringBuilder();
            sb.Append("class ModulRollen {\r\n");
            sb.Append("  Modul: ").Append(Modul).Append("\r\n");
            sb.Append("  ItemId: ").Append(ItemId).Append("\r\n");
            sb.Append("  CanRead: ").Append(CanRead).Append("\r\n");
            sb.Append("  CanCreate: ").Append(CanCreate).Append("\r\n");
            sb.Append("  CanUpdate: ").Append(CanUpdate).Append("\r\n");
            sb.Append("  CanDelete: ").Append(CanDelete).Append("\r\n");
            sb.Append("  CanManage: ").Append(CanManage).Append("\r\n");
            sb.Append("  CanShare: ").Append(CanShare).Append("\r\n");
            sb.Append("}\r\n");
            // Every line, including the closing brace, ends in CRLF.
            return sb.ToString();
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // The guards run in this order: null, same reference, exact runtime type, then the
            // typed comparison. An instance of a subclass never compares equal to this class, and
            // the cast cannot fail.
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((ModulRollen)obj);
        }

        /// <summary>
        /// Returns true if two objects are equal
        /// </summary>
        /// <param name="other">Object to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ModulRollen other)
        {
            // The == here is the operator defined below, which resolves nulls inside Object.Equals
            // without re-entering this method.
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;

            // A flag clause holds when both sides are null or both carry the same bool. Null
            // against false fails, so the two states stay distinct. Modul and ItemId compare by
            // ordinal, case-sensitive string value.
            return 
                (
                    Modul == other.Modul ||
                    Modul != null &&
                    Modul.Equals(other.Modul)
                ) && 
                (
                    ItemId == other.ItemId ||
                    ItemId != null &&
                    ItemId.Equals(other.ItemId)
                ) && 
                (
                    CanRead == other.CanRead ||
                    CanRead != null &&
                    CanRead.Equals(other.CanRead)
                ) && 
                (
                    CanCreate == other.CanCreate ||
                    CanCreate != null &&
                    CanCreate.Equals(other.CanCreate)
                ) && 
                (
                    CanUpdate == other.CanUpdate ||
                    CanUpdate != null &&
                    CanUpdate.Equals(other.CanUpdate)
                ) && 
                (
                    CanDelete == other.CanDelete ||
                    CanDelete != null &&
                    CanDelete.Equals(other.CanDelete)
                ) && 
                (
                    CanManage == other.CanManage ||
                    CanManage != null &&
                    CanManage.Equals(other.CanManage)
                ) && 
                (
                    CanShare == other.CanShare ||
                    CanShare != null &&
                    CanShare.Equals(other.CanShare)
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
                // Starts at 41 and folds in each non-null property as hash * 59 plus its hash. A
                // bool hashes to 1 for true and 0 for false. With only CanRead = true set the
                // result is 41 * 59 + 1 = 2420, with only CanRead = false it is 2419, and with
                // everything null it stays 41.
                int hash = 41;
                
                if (Modul != null)
                    hash = hash * 59 + Modul.GetHashCode();
                
                if (ItemId != null)
                    hash = hash * 59 + ItemId.GetHashCode();
                
                // Because null flags are skipped, objects with a single set flag in different
                // positions can collide. For example, only CanRead = true and only CanShare = true
                // both give 2420; Equals still tells them apart.
                if (CanRead != null)
                    hash = hash * 59 + CanRead.GetHashCode();
                
                if (CanCreate != null)
                    hash = hash * 59 + CanCreate.GetHashCode();
                
                if (CanUpdate != null)
                    hash = hash * 59 + CanUpdate.GetHashCode();
                
                if (CanDelete != null)
                    hash = hash * 59 + CanDelete.GetHashCode();
                
                if (CanManage != null)
                    hash = hash * 59 + CanManage.GetHashCode();
                
                if (CanShare != null)
                    hash = hash * 59 + CanShare.GetHashCode();
                
                // The properties are mutable, so a change after insertion into a hashed collection
                // alters this value and strands the entry.
                return hash;
            }
        }

        #endregion Methods
		

        #region Operators

        #pragma warning disable 1591

        /// <summary>
        /// Object.Equals deals with null operands before delegating to Equals(object), so these
        /// operators work with null on either side.
        /// </summary>
        public static bool operator ==(ModulRollen left, ModulRollen right)
        {
            return Object.Equals(left, right);
        }

        public static bool operator !=(ModulRollen left, ModulRollen right)
        {
            // This is the exact negation of ==, so the pair never disagrees.
            return !Object.Equals(left, right);
        }

        #pragma warning restore 1591

        #endregion Operators

    }//class
}//namespace
