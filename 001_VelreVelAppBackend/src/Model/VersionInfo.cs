using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Text.Json;

namespace VelreVel.AppBackend.Model
{ 
    /// <summary>
    /// Version object containing information about the configured version or the current version on the server
    /// </summary>
    [DataContract]
    public class VersionInfo :  IEquatable<VersionInfo>, IValidatableObject
    {
        /// <summary>
        /// Constructor for VersionInfo
        /// </summary>
        /// <param name="appId">unique application id</param>
        /// <param name="versionNumber">user facing version number</param>
        /// <param name="buildNumber">non-user, computer oriented version number</param>
        /// <param name="releaseDate">datetime of when the version will/did go live</param>
        /// <param name="platform">the platform the version one</param>
        /// <param name="releaseNotes">notations about what&#39;s new</param>
        /// <param name="mandatory">requires user to upgrade</param>
        /// <param name="id">uniqueid</param>
        public VersionInfo(string appId = default(string), string versionNumber = default(string), string buildNumber = default(string), DateTime? releaseDate = default(DateTime?), string platform = default(string), string releaseNotes = default(string), bool? mandatory = false, string id = default(string))
        {
            // Every argument defaults to null, so a call that omits appId, versionNumber,
            // buildNumber, platform or id throws. The checks run in this order, and the first null
            // one stops construction.
            if (appId == null)
            {
                throw new InvalidDataException(" is a required property for VersionInfo and cannot be null");
            }
            else
            {
                // Only null is rejected; empty strings pass every check here.
                AppId = appId;
            }
            if (versionNumber == null)
            {
                throw new InvalidDataException(" is a required property for VersionInfo and cannot be null");
            }
            else
            {
                VersionNumber = versionNumber;
            }
            if (buildNumber == null)
            {
                throw new InvalidDataException(" is a required property for VersionInfo and cannot be null");
            }
            else
            {
                BuildNumber = buildNumber;
            }
            if (platform == null)
            {
                throw new InvalidDataException(" is a required property for VersionInfo and cannot be null");
            }
            else
            {
                Platform = platform;
            }
            if (id == null)
            {
                throw new InvalidDataException(" is a required property for VersionInfo and cannot be null");
            }
            else
            {
                Id = id;
            }
            // ReleaseDate and ReleaseNotes are the only values allowed to stay null, and neither
            // is validated.
            ReleaseDate = releaseDate;
            ReleaseNotes = releaseNotes;
            // A null mandatory becomes false, so a new instance never has Mandatory null, though
            // the public setter can still set it to null later.
            if (!mandatory.HasValue)
            {
                Mandatory = false;
            }
            else
            {
                Mandatory = mandatory;
            }
        }
        
        /// <summary>
        /// unique application id
        /// </summary>
        /// <value>unique application id</value>
        [DataMember(Name="appId", EmitDefaultValue=false)]
        public string AppId { get; set; }

        /// <summary>
        /// user facing version number
        /// </summary>
        /// <value>user facing version number</value>
        [DataMember(Name="versionNumber", EmitDefaultValue=false)]
        public string VersionNumber { get; set; }

        /// <summary>
        /// non-user, computer oriented version number
        /// </summary>
        /// <value>non-user, computer oriented version number</value>
        [DataMember(Name="buildNumber", EmitDefaultValue=false)]
        public string BuildNumber { get; set; }

        /// <summary>
        /// datetime of when the version will/did go live
        /// </summary>
        /// <value>datetime of when the version will/did go live</value>
        [DataMember(Name="releaseDate", EmitDefaultValue=false)]
        public DateTime? ReleaseDate { get; set; }

        /// <summary>
        /// the platform the version one
        /// </summary>
        /// <value>the platform the version one</value>
        [DataMember(Name="platform", EmitDefaultValue=false)]
        public string Platform { get; set; }

        /// <summary>
        /// notations about what&#39;s new
        /// </summary>
        /// <value>notations about what&#39;s new</value>
        [DataMember(Name="releaseNotes", EmitDefaultValue=false)]
        public string ReleaseNotes { get; set; }

        /// <summary>
        /// requires user to upgrade
        /// </summary>
        /// <value>requires user to upgrade</value>
        [DataMember(Name="mandatory", EmitDefaultValue=false)]
        public bool? Mandatory { get; set; }

        /// <summary>
        /// uniqueid
        /// </summary>
        /// <value>uniqueid</value>
        [DataMember(Name="id", EmitDefaultValue=false)]
        public string Id { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Null properties print as nothing after their label, because StringBuilder.Append
            // adds nothing for null.
            var sb = new StringBuilder();
            sb.Append("class VersionInfo {\n");
            sb.Append("  AppId: ").Append(AppId).Append("\n");
            sb.Append("  VersionNumber: ").Append(VersionNumber).Append("\n");
            sb.Append("  BuildNumber: ").Append(BuildNumber).Append("\n");
            sb.Append("  ReleaseDate: ").Append(ReleaseDate).Append("\n");
            sb.Append("  Platform: ").Append(Platform).Append("\n");
            sb.Append("  ReleaseNotes: ").Append(ReleaseNotes).Append("\n");
            sb.Append("  Mandatory: ").Append(Mandatory).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // System.Text.Json ignores the DataContract and DataMember attributes, so keys use
            // property names such as "AppId" and null values are written. The DataMember names and
            // EmitDefaultValue apply only to DataContract-based serializers.
            return JsonSerializer.Serialize(this);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Any argument that is not a VersionInfo, including null, becomes null through "as"
            // and compares unequal.
            return this.Equals(input as VersionInfo);
        }

        /// <summary>
        /// Returns true if VersionInfo instances are equal
        /// </summary>
        /// <param name="input">Instance of VersionInfo to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(VersionInfo input)
        {
            if (input == null)
            {
                return false;
            }
            // All eight properties must match, and two nulls count as equal. ReleaseDate compares
            // ticks only and ignores DateTimeKind. A null Mandatory differs from false.
            return 
                (
                    this.AppId == input.AppId ||
                    (this.AppId != null &&
                    this.AppId.Equals(input.AppId))
                ) && 
                (
                    this.VersionNumber == input.VersionNumber ||
                    (this.VersionNumber != null &&
                    this.VersionNumber.Equals(input.VersionNumber))
                ) && 
                (
                    this.BuildNumber == input.BuildNumber ||
                    (this.BuildNumber != null &&
                    this.BuildNumber.Equals(input.BuildNumber))
                ) && 
                (
                    this.ReleaseDate == input.ReleaseDate ||
                    (this.ReleaseDate != null &&
                    this.ReleaseDate.Equals(input.ReleaseDate))
                ) && 
                (
                    this.Platform == input.Platform ||
                    (this.Platform != null &&
                    this.Platform.Equals(input.Platform))
                ) && 
                (
                    this.ReleaseNotes == input.ReleaseNotes ||
                    (this.ReleaseNotes != null &&
                    this.ReleaseNotes.Equals(input.ReleaseNotes))
                ) && 
                (
                    this.Mandatory == input.Mandatory ||
                    (this.Mandatory != null &&
                    this.Mandatory.Equals(input.Mandatory))
                ) && 
                (
                    this.Id == input.Id ||
                    (this.Id != null &&
                    this.Id.Equals(input.Id))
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
                // Starts at 41, multiplies by 59 per step, and skips null properties. With only
                // AppId set to a string hashing to 7, the result is 41 * 59 + 7 = 2426. Every
                // property is mutable, so changing one after the object is used as a set member or
                // dictionary key leaves it in the wrong bucket. String hashes differ between
                // processes on .NET Core, so never store the result.
                int hashCode = 41;
                if (this.AppId != null)
                    hashCode = hashCode * 59 + this.AppId.GetHashCode();
                if (this.VersionNumber != null)
                    hashCode = hashCode * 59 + this.VersionNumber.GetHashCode();
                if (this.BuildNumber != null)
                    hashCode = hashCode * 59 + this.BuildNumber.GetHashCode();
                if (this.ReleaseDate != null)
                    hashCode = hashCode * 59 + this.ReleaseDate.GetHashCode();
                if (this.Platform != null)
                    hashCode = hashCode * 59 + this.Platform.GetHashCode();
                if (this.ReleaseNotes != null)
                    hashCode = hashCode * 59 + this.ReleaseNotes.GetHashCode();
                if (this.Mandatory != null)
                    hashCode = hashCode * 59 + this.Mandatory.GetHashCode();
                if (this.Id != null)
                    hashCode = hashCode * 59 + this.Id.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            yield break;
        }
    }
}
