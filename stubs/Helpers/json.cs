// Stand-in for the `json` reader the Dataspin code uses (json.fromString and its getters), built on System.Text.Json.
// getString gives a string's text, a number's text as written ("12", "3.5"), "true"/"false", the JSON of an object or
// array, and null for a missing key or a JSON null. getNumber reads numbers and numeric strings; otherwise 0.
// fromString gives null when the text is not JSON.
using System.Globalization;
using System.Text.Json;

public class json
{
    readonly JsonElement value;
    json(JsonElement value) { this.value = value; }

    public static json fromString(string text)
    {
        if (string.IsNullOrWhiteSpace(text)) return null;
        try
        {
            using var doc = JsonDocument.Parse(text);
            return new json(doc.RootElement.Clone());
        }
        catch (JsonException) { return null; }
    }

    bool Field(string key, out JsonElement e)
    {
        e = default;
        return value.ValueKind == JsonValueKind.Object && value.TryGetProperty(key, out e);
    }

    public double getNumber(string key)
    {
        if (!Field(key, out var e)) return 0;
        switch (e.ValueKind)
        {
            case JsonValueKind.Number: return e.GetDouble();
            case JsonValueKind.String: return double.TryParse(e.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : 0;
            case JsonValueKind.True: return 1;
            default: return 0;
        }
    }

    public string getString(string key)
    {
        if (!Field(key, out var e)) return null;
        switch (e.ValueKind)
        {
            case JsonValueKind.String: return e.GetString();
            case JsonValueKind.Null: return null;
            case JsonValueKind.True: return "true";
            case JsonValueKind.False: return "false";
            default: return e.GetRawText();
        }
    }

    public json getArray(string key) => Field(key, out var e) && e.ValueKind == JsonValueKind.Array ? new json(e) : null;
    public json getObject(string key) => Field(key, out var e) && e.ValueKind == JsonValueKind.Object ? new json(e) : null;
    public json getObject(int index) =>
        value.ValueKind == JsonValueKind.Array && index >= 0 && index < value.GetArrayLength() ? new json(value[index]) : null;

    public int length() =>
        value.ValueKind == JsonValueKind.Array ? value.GetArrayLength() :
        value.ValueKind == JsonValueKind.Object ? Count() : 0;
    int Count() { int n = 0; foreach (var _ in value.EnumerateObject()) n++; return n; }

    public string stringify() => value.GetRawText();
    public override string ToString() => stringify();
}
