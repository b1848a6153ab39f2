using System;
using System.Runtime.Serialization;
using System.Text;

namespace DATEN
{
    /// <summary>
    /// Parameters of an OAuth 2.0 authorization request. The DataMember names response_type,
    /// client_id, redirect_uri, state and scope are that standard's parameter names and must keep
    /// this exact spelling; base_url is not one of them. Values are held as given, and nothing here
    /// URL-encodes them.
    /// </summary>
    [DataContract]
    public class OAuth2Authorization : IEquatable<OAuth2Authorization>
    {
		
        #region Public Constructors


        /// <summary>
        /// Initializes a new instance of the <see cref="OAuth2Authorization"/> class.
        /// </summary>
        public OAuth2Authorization() { }


        /// <summary>
        /// Initializes a new instance of the <see cref="OAuth2Authorization"/> class.
        /// </summary>
        /// <param name="response_type">response_type.</param>
        /// <param name="client_id">client_id.</param>
        /// <param name="redirect_uri">redirect_uri.</param>
        /// <param name="base_url">base_url.</param>
        /// <param name="state">state.</param>
        /// <param name="scope">scope.</param>
        public OAuth2Authorization(string response_type, string client_id, string redirect_uri, string base_url, string state, string scope)
        {
			
            // "this." is required because each parameter shares its property's name. Without it,
            // the parameter is assigned to itself and the property stays null.
            this.response_type = response_type;
			
            this.client_id = client_id;
			
            this.redirect_uri = redirect_uri;
			
            this.base_url = base_url;
			
            this.state = state;
			
            this.scope = scope;
			
        }

        #endregion Public Constructors
		

        #region Properties


        /// <summary>
        /// Gets or Sets response_type
        /// </summary>
        [DataMember(Name="response_type", EmitDefaultValue=true)]
        public string response_type { get; set; }
		
        /// <summary>
        /// Gets or Sets client_id
        /// </summary>
        [DataMember(Name="client_id", EmitDefaultValue=true)]
        public string client_id { get; set; }
		
        /// <summary>
        /// Gets or Sets redirect_uri
        /// </summary>
        [DataMember(Name="redirect_uri", EmitDefaultValue=true)]
        public string redirect_uri { get; set; }
		
        /// <summary>
        /// Gets or Sets base_url
        /// </summary>
        [DataMember(Name="base_url", EmitDefaultValue=true)]
        public string base_url { get; set; }
		
        /// <summary>
        /// Gets or Sets state
        /// </summary>
        [DataMember(Name="state", EmitDefaultValue=true)]
        public string state { get; set; }
		
        /// <summary>
        /// Gets or Sets scope
        /// </summary>
        [DataMember(Name="scope", EmitDefaultValue=true)]
        public string scope { get; set; }

        #endregion Properties


        #region Methods

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            
            // Values are printed unaltered and unescaped; a null field prints as an empty value.
            var sb = new StringBuilder();
            sb.Append("class OAuth2Authorization {\r\n");
            sb.Append("  response_type: ").Append(response_type).Append("\r\n");
            sb.Append("  client_id: ").Append(client_id).Append("\r\n");
            sb.Append("  redirect_uri: ").Append(redirect_uri).Append("\r\n");
            sb.Append("  base_url: ").Append(base_url).Append("\r\n");
            sb.Append("  state: ").Append(state).Append("\r\n");
            sb.Append("  scope: ").Append(scope).Append("\r\n");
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
            return Equals((OAuth2Authorization)obj);
        }

        /// <summary>
        /// Returns true if two objects are equal
        /// </summary>
        /// <param name="other">Object to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(OAuth2Authorization other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;

            // Each value is compared as one whole string, ordinally and case-sensitively. Scope
            // "read write" and "write read" are unequal even though they list the same scopes.
            return 
                (
                    response_type == other.response_type ||
                    response_type != null &&
                    response_type.Equals(other.response_type)
                ) && 
                (
                    client_id == other.client_id ||
                    client_id != null &&
                    client_id.Equals(other.client_id)
                ) && 
                (
                    redirect_uri == other.redirect_uri ||
                    redirect_uri != null &&
                    redirect_uri.Equals(other.redirect_uri)
                ) && 
                (
                    base_url == other.base_url ||
                    base_url != null &&
                    base_url.Equals(other.base_url)
                ) && 
                (
                    state == other.state ||
                    state != null &&
                    state.Equals(other.state)
                ) && 
                (
                    scope == other.scope ||
                    scope != null &&
                    scope.Equals(other.scope)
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
                // An instance with every field null hashes to 41 and equals any other all-null
                // instance.
                int hash = 41;
                
                if (response_type != null)
                    hash = hash * 59 + response_type.GetHashCode();
                
                if (client_id != null)
                    hash = hash * 59 + client_id.GetHashCode();
                
                if (redirect_uri != null)
                    hash = hash * 59 + redirect_uri.GetHashCode();
                
                if (base_url != null)
                    hash = hash * 59 + base_url.GetHashCode();
                
                if (state != null)
                    hash = hash * 59 + state.GetHashCode();
                
                if (scope != null)
                    hash = hash * 59 + scope.GetHashCode();
                
                return hash;
            }
        }

        #endregion Methods
		

        #region Operators

        #pragma warning disable 1591

        public static bool operator ==(OAuth2Authorization left, OAuth2Authorization right)
        {
            // Object.Equals handles null on either side, so comparing against null never throws.
            return Object.Equals(left, right);
        }

        public static bool operator !=(OAuth2Authorization left, OAuth2Authorization right)
        {
            return !Object.Equals(left, right);
        }

        #pragma warning restore 1591

        #endregion Operators

    }//class
}//namespace
