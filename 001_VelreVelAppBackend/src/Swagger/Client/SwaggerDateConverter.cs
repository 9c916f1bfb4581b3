/*
 * Converts DateTime to and from JSON strings that hold only the date, in year-month-day form.
 * Reading and writing share one format field.
 */
#nullable enable
using System.Text.Json.Serialization;

using System;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace VelreVel.AppBackend.Swagger.Client;

public class SwaggerDateConverter : JsonConverter<DateTime>
{
    private string DateTimeFormat;

    public SwaggerDateConverter()
    {
        DateTimeFormat = "yyyy-MM-dd";
    }

    public override void Write(Utf8JsonWriter writer, DateTime date, JsonSerializerOptions options)
    {
        // The time part is dropped, so a value at 14:30 reads back as midnight of the same day.
        writer.WriteStringValue(date.ToString(DateTimeFormat));
    }

    public override DateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // ParseExact with a null provider uses the current culture. It throws on any other shape,
        // including a time part or a JSON null.
        return DateTime.ParseExact(reader.GetString(), DateTimeFormat, null);
    }
}
