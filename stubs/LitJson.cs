// Replacement for LitJson, written from its callers: JsonData reads parsed JSON by key and index,
// handing on to System.Text.Json.
using System.Linq;
using System.Text.Json;

namespace LitJson
{
    public class JsonData
    {
        private readonly JsonElement mElement;

        internal JsonData(JsonElement element)
        {
            mElement = element;
        }

        /// The value under that key, or null when the key is missing or null.
        public JsonData this[string key]
        {
            get
            {
                JsonElement value;
                return mElement.TryGetProperty(key, out value) ? Wrap(value) : null;
            }
        }

        public JsonData this[int index] { get { return Wrap(mElement[index]); } }

        public int Count { get { return mElement.ValueKind == JsonValueKind.Array ? mElement.GetArrayLength() : mElement.EnumerateObject().Count(); } }

        private static JsonData Wrap(JsonElement value)
        {
            return value.ValueKind == JsonValueKind.Null ? null : new JsonData(value);
        }

        /// A string's text, a number's digits, else the JSON text.
        public override string ToString()
        {
            return mElement.ValueKind == JsonValueKind.String ? mElement.GetString() : mElement.GetRawText();
        }
    }

    public class JsonMapper
    {
        public static JsonData ToObject(string json)
        {
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                return new JsonData(document.RootElement.Clone());
            }
        }
    }
}
