// Stand-in for the SimpleJSON library: the JSON tree that SaveLoad.cs builds and reads back. Parsing and
// string escaping are handed to System.Text.Json.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SimpleJSON
{
    /// <summary>
    /// A node; reading a key or index that is not there gives a node that creates it when assigned.
    /// </summary>
    public abstract class JSONNode
    {
        public virtual JSONNode this[string key]
        {
            get { return new JSONLazyCreator(this, key, 0); }
            set { }
        }

        public virtual JSONNode this[int index]
        {
            get { return new JSONLazyCreator(this, null, index); }
            set { }
        }

        public virtual int Count
        {
            get { return 0; }
        }

        public virtual string Value
        {
            get { return string.Empty; }
        }

        public virtual int AsInt
        {
            get { return (int)AsLong; }
        }

        public virtual long AsLong
        {
            get { return long.TryParse(Value, NumberStyles.Any, CultureInfo.InvariantCulture, out long value) ? value : 0; }
        }

        public virtual bool AsBool
        {
            get { return bool.TryParse(Value, out bool value) && value; }
        }

        internal abstract void Write(Utf8JsonWriter writer);

        /// <summary>
        /// The node as JSON text.
        /// </summary>
        public override string ToString()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                {
                    Write(writer);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        public static implicit operator JSONNode(string value)
        {
            return value == null ? (JSONNode)new JSONNull() : new JSONString(value);
        }

        public static implicit operator JSONNode(int value)
        {
            return new JSONNumber(value);
        }

        public static implicit operator JSONNode(long value)
        {
            return new JSONNumber(value);
        }

        public static implicit operator JSONNode(bool value)
        {
            return new JSONBool(value);
        }

        public static implicit operator string(JSONNode node)
        {
            return node?.Value;
        }

        public static implicit operator int(JSONNode node)
        {
            return node == null ? 0 : node.AsInt;
        }

        public static implicit operator bool(JSONNode node)
        {
            return node != null && node.AsBool;
        }
    }

    public class JSONObject : JSONNode
    {
        readonly Dictionary<string, JSONNode> mItems = new Dictionary<string, JSONNode>();

        public override JSONNode this[string key]
        {
            get { return mItems.TryGetValue(key, out JSONNode node) ? node : base[key]; }
            set { mItems[key] = value ?? new JSONNull(); }
        }

        public override int Count
        {
            get { return mItems.Count; }
        }

        internal override void Write(Utf8JsonWriter writer)
        {
            writer.WriteStartObject();
            foreach (KeyValuePair<string, JSONNode> item in mItems)
            {
                writer.WritePropertyName(item.Key);
                item.Value.Write(writer);
            }
            writer.WriteEndObject();
        }
    }

    public class JSONArray : JSONNode
    {
        readonly List<JSONNode> mItems = new List<JSONNode>();

        /// <summary>
        /// Setting an index past the end appends.
        /// </summary>
        public override JSONNode this[int index]
        {
            get { return index >= 0 && index < mItems.Count ? mItems[index] : base[index]; }
            set
            {
                value = value ?? new JSONNull();
                if (index >= 0 && index < mItems.Count)
                {
                    mItems[index] = value;
                }
                else
                {
                    mItems.Add(value);
                }
            }
        }

        public override int Count
        {
            get { return mItems.Count; }
        }

        internal override void Write(Utf8JsonWriter writer)
        {
            writer.WriteStartArray();
            foreach (JSONNode item in mItems)
            {
                item.Write(writer);
            }
            writer.WriteEndArray();
        }
    }

    public class JSONString : JSONNode
    {
        readonly string mValue;

        public JSONString(string value)
        {
            mValue = value;
        }

        public override string Value
        {
            get { return mValue; }
        }

        internal override void Write(Utf8JsonWriter writer)
        {
            writer.WriteStringValue(mValue);
        }
    }

    public class JSONNumber : JSONNode
    {
        readonly double mValue;

        public JSONNumber(double value)
        {
            mValue = value;
        }

        public override string Value
        {
            get { return mValue.ToString(CultureInfo.InvariantCulture); }
        }

        public override long AsLong
        {
            get { return (long)mValue; }
        }

        public override bool AsBool
        {
            get { return mValue != 0; }
        }

        internal override void Write(Utf8JsonWriter writer)
        {
            if (mValue == System.Math.Floor(mValue) && System.Math.Abs(mValue) < 9e15)
            {
                writer.WriteNumberValue((long)mValue);
            }
            else
            {
                writer.WriteNumberValue(mValue);
            }
        }
    }

    public class JSONBool : JSONNode
    {
        readonly bool mValue;

        public JSONBool(bool value)
        {
            mValue = value;
        }

        public override string Value
        {
            get { return mValue ? "true" : "false"; }
        }

        public override long AsLong
        {
            get { return mValue ? 1 : 0; }
        }

        internal override void Write(Utf8JsonWriter writer)
        {
            writer.WriteBooleanValue(mValue);
        }
    }

    public class JSONNull : JSONNode
    {
        public override string Value
        {
            get { return null; }
        }

        internal override void Write(Utf8JsonWriter writer)
        {
            writer.WriteNullValue();
        }
    }

    /// <summary>
    /// A key or index that is not there yet: it reads as empty, and assigning into it creates the
    /// object or array in its parent.
    /// </summary>
    internal class JSONLazyCreator : JSONNode
    {
        readonly JSONNode mParent;
        readonly string mKey;
        readonly int mIndex;
        JSONNode mCreated;

        public JSONLazyCreator(JSONNode parent, string key, int index)
        {
            mParent = parent;
            mKey = key;
            mIndex = index;
        }

        public override string Value
        {
            get { return null; }
        }

        public override JSONNode this[string key]
        {
            get { return mCreated != null ? mCreated[key] : base[key]; }
            set { Create(new JSONObject())[key] = value; }
        }

        public override JSONNode this[int index]
        {
            get { return mCreated != null ? mCreated[index] : base[index]; }
            set { Create(new JSONArray())[index] = value; }
        }

        JSONNode Create(JSONNode container)
        {
            if (mCreated == null)
            {
                mCreated = container;
                if (mKey != null)
                {
                    mParent[mKey] = container;
                }
                else
                {
                    mParent[mIndex] = container;
                }
            }
            return mCreated;
        }

        internal override void Write(Utf8JsonWriter writer)
        {
            writer.WriteNullValue();
        }
    }

    public static class JSON
    {
        /// <summary>
        /// Reads JSON text; text that is not JSON throws.
        /// </summary>
        public static JSONNode Parse(string text)
        {
            using (JsonDocument document = JsonDocument.Parse(text))
            {
                return Convert(document.RootElement);
            }
        }

        static JSONNode Convert(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    JSONObject obj = new JSONObject();
                    foreach (JsonProperty property in element.EnumerateObject())
                    {
                        obj[property.Name] = Convert(property.Value);
                    }
                    return obj;
                case JsonValueKind.Array:
                    JSONArray array = new JSONArray();
                    foreach (JsonElement item in element.EnumerateArray())
                    {
                        array[array.Count] = Convert(item);
                    }
                    return array;
                case JsonValueKind.String:
                    return new JSONString(element.GetString());
                case JsonValueKind.Number:
                    return new JSONNumber(element.GetDouble());
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return new JSONBool(element.GetBoolean());
                default:
                    return new JSONNull();
            }
        }
    }
}
