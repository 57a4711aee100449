// Stand-in for the JSONHelper script: a JSON object's text and its fields, parsed by System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

public class JSONHelper
{
	public class JSON
	{
		string m_text = "{}";
		public Dictionary<string, object> fields = new Dictionary<string, object>();

		public string serialized
		{
			get { return m_text; }
			set
			{
				m_text = value;
				fields = new Dictionary<string, object>();
				using( JsonDocument doc = JsonDocument.Parse( value ) )
				{
					foreach( JsonProperty p in doc.RootElement.EnumerateObject() )
						fields[p.Name] = Value( p.Value );
				}
			}
		}

		static object Value( JsonElement e )
		{
			switch( e.ValueKind )
			{
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			case JsonValueKind.Number:
				long l;
				if( e.TryGetInt64( out l ) )
					return l;
				return e.GetDouble();
			default: return e.GetRawText();
			}
		}
	}
}
