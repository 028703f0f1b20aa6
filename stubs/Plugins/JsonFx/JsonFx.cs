// Stand-in for JsonFx.Json (JsonReader, JsonWriter, JsonWriterSettings): reads and writes public fields and properties through System.Text.Json.
using System.Text;
using System.Text.Json;

namespace JsonFx.Json
{
	public class JsonWriterSettings
	{
		public bool PrettyPrint { get; set; }

		internal JsonSerializerOptions ToOptions()
		{
			return new JsonSerializerOptions { IncludeFields = true, WriteIndented = PrettyPrint };
		}
	}

	/// <summary>
	/// Appends the JSON text of each written value to the StringBuilder it was made with.
	/// </summary>
	public class JsonWriter
	{
		private readonly StringBuilder m_Output;
		private readonly JsonWriterSettings m_Settings;

		public JsonWriter(StringBuilder output) : this(output, new JsonWriterSettings())
		{
		}

		public JsonWriter(StringBuilder output, JsonWriterSettings settings)
		{
			m_Output = output;
			m_Settings = settings;
		}

		public void Write(object value)
		{
			m_Output.Append(value == null ? "null" : JsonSerializer.Serialize(value, value.GetType(), m_Settings.ToOptions()));
		}
	}

	/// <summary>
	/// Reads the JSON text it was made with into an object of the asked type; text that does not
	/// fit the type throws.
	/// </summary>
	public class JsonReader
	{
		private readonly string m_Input;

		public JsonReader(string input)
		{
			m_Input = input;
		}

		public T Deserialize<T>()
		{
			return JsonSerializer.Deserialize<T>(m_Input, new JsonSerializerOptions { IncludeFields = true });
		}
	}
}
