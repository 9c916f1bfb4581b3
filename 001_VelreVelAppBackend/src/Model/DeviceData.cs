/*
 * Describes one device installation: app, version, build, platform and device id, plus an optional
 * timestamp and account. It has value equality over all eight properties. The constructor enforces
 * six required strings. Equals and GetHashCode read the same properties so that equal instances
 * hash alike, and ToString and ToJson give readable and JSON forms. Warning 1591 is turned off for
 * the file, so public members need no XML docs.
 */
#pragma warning disable 1591

namespace VelreVel.AppBackend.Model;

/// <summary>
/// DataContract and the DataMember attributes below steer DataContractSerializer, giving camelCase
/// names and dropping default values. System.Text.Json, which ToJson uses, does not read them.
/// </summary>
[System.Runtime.Serialization.DataContract]
public class DeviceData : IEquatable<DeviceData>, System.ComponentModel.DataAnnotations.IValidatableObject
{
    /// <summary>
    /// Every string parameter defaults to null. Calling without arguments, or leaving out any
    /// required one, throws; only timestamp and accountNumber may be omitted.
    /// </summary>
    public DeviceData(string appId = default!, string versionNumber = default!, string buildNumber = default!, string platform = default!, string deviceId = default!, DateTime? timestamp = default, string? accountNumber = default, string id = default!)
    {
        // The checks run in parameter order, so when several values are null the AppId check
        // throws first and nothing after it is assigned.
        AppId = appId ?? throw new System.IO.InvalidDataException(" is a required property for DeviceData and cannot be null");
        VersionNumber = versionNumber ?? throw new System.IO.InvalidDataException(" is a required property for DeviceData and cannot be null");
        BuildNumber = buildNumber ?? throw new System.IO.InvalidDataException(" is a required property for DeviceData and cannot be null");
        Platform = platform ?? throw new System.IO.InvalidDataException(" is a required property for DeviceData and cannot be null");
        DeviceId = deviceId ?? throw new System.IO.InvalidDataException(" is a required property for DeviceData and cannot be null");
        Id = id ?? throw new System.IO.InvalidDataException(" is a required property for DeviceData and cannot be null");
        // The two optional values are stored as given, null included.
        Timestamp = timestamp;
        AccountNumber = accountNumber;
    }

    /// <summary>
    /// Gets or Sets AppId
    /// </summary>
    [System.Runtime.Serialization.DataMember(Name="appId", EmitDefaultValue=false)]
    public string AppId { get; set; }

    /// <summary>
    /// Gets or Sets VersionNumber
    /// </summary>
    [System.Runtime.Serialization.DataMember(Name="versionNumber", EmitDefaultValue=false)]
    public string VersionNumber { get; set; }

    /// <summary>
    /// Gets or Sets BuildNumber
    /// </summary>
    [System.Runtime.Serialization.DataMember(Name="buildNumber", EmitDefaultValue=false)]
    public string BuildNumber { get; set; }

    /// <summary>
    /// Gets or Sets Platform
    /// </summary>
    [System.Runtime.Serialization.DataMember(Name="platform", EmitDefaultValue=false)]
    public string Platform { get; set; }

    /// <summary>
    /// Gets or Sets DeviceId
    /// </summary>
    [System.Runtime.Serialization.DataMember(Name="deviceId", EmitDefaultValue=false)]
    public string DeviceId { get; set; }

    /// <summary>
    /// Gets or Sets Timestamp
    /// </summary>
    [System.Runtime.Serialization.DataMember(Name="timestamp", EmitDefaultValue=false)]
    public DateTime? Timestamp { get; set; }

    /// <summary>
    /// Gets or Sets AccountNumber
    /// </summary>
    [System.Runtime.Serialization.DataMember(Name="accountNumber", EmitDefaultValue=false)]
    public string? AccountNumber { get; set; }

    /// <summary>
    /// Gets or Sets Id
    /// </summary>
    [System.Runtime.Serialization.DataMember(Name="id", EmitDefaultValue=false)]
    public string Id { get; set; }

    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString()
    {
        // Builds one line per property. A null value appends nothing, so it shows as an empty
        // field after the colon.
        var sb = new System.Text.StringBuilder();
        sb.Append("class DeviceData {\n");
        sb.Append("  AppId: ").Append(AppId).Append("\n");
        sb.Append("  VersionNumber: ").Append(VersionNumber).Append("\n");
        sb.Append("  BuildNumber: ").Append(BuildNumber).Append("\n");
        sb.Append("  Platform: ").Append(Platform).Append("\n");
        sb.Append("  DeviceId: ").Append(DeviceId).Append("\n");
        // A nullable DateTime is formatted with the current culture, so this text differs between
        // device locales.
        sb.Append("  Timestamp: ").Append(Timestamp).Append("\n");
        sb.Append("  AccountNumber: ").Append(AccountNumber).Append("\n");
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
        // Default options emit the declared PascalCase property names and write null values,
        // unlike the DataMember names above.
        return System.Text.Json.JsonSerializer.Serialize(this, new System.Text.Json.JsonSerializerOptions());
    }

    /// <summary>
    /// Returns true if objects are equal
    /// </summary>
    /// <param name="input">Object to be compared</param>
    /// <returns>Boolean</returns>
    public override bool Equals(object input)
    {
        // A non-DeviceData argument becomes null through as, so the typed overload returns false.
        return this.Equals(input as DeviceData);
    }

    /// <summary>
    /// Returns true if DeviceData instances are equal
    /// </summary>
    /// <param name="input">Instance of DeviceData to be compared</param>
    /// <returns>Boolean</returns>
    public bool Equals(DeviceData input)
    {
        // This guard makes a comparison with null return false before any property is read.
        if (input == null)
            return false;

        // Each property matches when both sides are the same reference or equal by value. Two
        // nulls therefore match, while null against a value does not, and all eight properties
        // must match.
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
            this.Platform == input.Platform ||
            (this.Platform != null &&
            this.Platform.Equals(input.Platform))
        ) && 
        (
            this.DeviceId == input.DeviceId ||
            (this.DeviceId != null &&
            this.DeviceId.Equals(input.DeviceId))
        ) && 
        (
            this.Timestamp == input.Timestamp ||
            (this.Timestamp != null &&
            this.Timestamp.Equals(input.Timestamp))
        ) && 
        (
            this.AccountNumber == input.AccountNumber ||
            (this.AccountNumber != null &&
            this.AccountNumber.Equals(input.AccountNumber))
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
        // unchecked lets the multiply-and-add wrap past the int range instead of throwing, even in
        // a checked build.
        unchecked // Overflow is fine, just wrap
        {
            // Starts at 41 and folds in each non-null property as hash*59+value. With only AppId
            // set, to hash h, the result is 41*59+h = 2419+h.
            int hashCode = 41;
            // Null properties are skipped. This still agrees with Equals, because equal instances
            // have the same properties null.
            if (this.AppId != null)
                hashCode = hashCode * 59 + this.AppId.GetHashCode();
            if (this.VersionNumber != null)
                hashCode = hashCode * 59 + this.VersionNumber.GetHashCode();
            if (this.BuildNumber != null)
                hashCode = hashCode * 59 + this.BuildNumber.GetHashCode();
            if (this.Platform != null)
                hashCode = hashCode * 59 + this.Platform.GetHashCode();
            if (this.DeviceId != null)
                hashCode = hashCode * 59 + this.DeviceId.GetHashCode();
            if (this.Timestamp != null)
                hashCode = hashCode * 59 + this.Timestamp.GetHashCode();
            if (this.AccountNumber != null)
                hashCode = hashCode * 59 + this.AccountNumber.GetHashCode();
            if (this.Id != null)
                hashCode = hashCode * 59 + this.Id.GetHashCode();
            // All properties are settable, so changing one after the instance is placed in a
            // hash-based collection changes this value.
            return hashCode;
        }
    }

    /// <summary>
    /// To validate all properties of the instance
    /// </summary>
    /// <param name="validationContext">Validation context</param>
    /// <returns>Validation Result</returns>
    IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> System.ComponentModel.DataAnnotations.IValidatableObject.Validate(System.ComponentModel.DataAnnotations.ValidationContext validationContext)
    {
        // Yields no results, so validation through IValidatableObject always passes.
        yield break;
    }
}
