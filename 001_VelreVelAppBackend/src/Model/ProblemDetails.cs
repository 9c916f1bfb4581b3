using System.Text.Json.Serialization;

namespace VelreVel.AppBackend.Model;

/// <summary>
/// All data lives in the inherited dictionary, so callers read entries by key and not through
/// properties.
/// </summary>
[System.Runtime.Serialization.DataContract]
public class ProblemDetails : System.Collections.Generic.Dictionary<string, object>, IEquatable<ProblemDetails>, System.ComponentModel.DataAnnotations.IValidatableObject
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ProblemDetails" /> class.
    /// </summary>
    public ProblemDetails() : base()
    {
    }
    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString()
    {
        var sb = new System.Text.StringBuilder();
        sb.Append("class ProblemDetails {\n");
        // Indents every line of the base text by two spaces, so it nests inside the braces.
        sb.Append("  ").Append(base.ToString().Replace("\n", "\n  ")).Append("\n");
        sb.Append("}\n");
        return sb.ToString();
    }

    /// <summary>
    /// Returns the JSON string presentation of the object
    /// </summary>
    /// <returns>JSON string presentation of the object</returns>
    public string ToJson()
    {
        // Writes each dictionary entry as a JSON property of its own key.
        return System.Text.Json.JsonSerializer.Serialize(this, new System.Text.Json.JsonSerializerOptions());

    }

    /// <summary>
    /// Returns true if objects are equal
    /// </summary>
    /// <param name="input">Object to be compared</param>
    /// <returns>Boolean</returns>
    public override bool Equals(object input)
    {
        return this.Equals(input as ProblemDetails);
    }

    /// <summary>
    /// Returns true if ProblemDetails instances are equal
    /// </summary>
    /// <param name="input">Instance of ProblemDetails to be compared</param>
    /// <returns>Boolean</returns>
    public bool Equals(ProblemDetails input)
    {
        if (input == null)
            return false;

        // Equality and the hash code both come from the base class, so they stay consistent with
        // each other.
        return
            base.Equals(input);
    }

    /// <summary>
    /// Gets the hash code
    /// </summary>
    /// <returns>Hash code</returns>
    public override int GetHashCode()
    {
        unchecked // Overflow is fine, just wrap
        {
            int hashCode = base.GetHashCode();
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
        // Yields no results, so validation of this type always succeeds.
        yield break;
    }
}
