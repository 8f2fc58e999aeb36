// Stand-in for System.Runtime.Serialization.Formatters.Soap's SoapFormatter: Mono's loses the enum
// and DateTime values an ISerializable object stores (enums come back as 0, a DateTime stored as an
// object makes Deserialize throw). This one writes its own SOAP envelope and leaves the object
// graph's rules to the framework: ISerializable, FormatterServices and ObjectManager.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;

namespace System.Runtime.Serialization.Formatters.Soap
{
	/// <summary>
	/// Saves an object graph as a SOAP 1.1 envelope and loads it back. The body holds one element
	/// per object, the root first, each with an id and the assembly-qualified name of its type.
	/// Members are child elements: strings, primitives, enums, DateTime and decimal inline as
	/// invariant text with their type, null as xsi:null, and every other object as href="#ref-N".
	/// The root may not be null or a string, arrays must be one-dimensional and zero-based, and
	/// Binder and SurrogateSelector are not used.
	/// </summary>
	public sealed class SoapFormatter : IFormatter
	{
		private const string EnvNs = "http://schemas.xmlsoap.org/soap/envelope/";
		private const string EncNs = "http://schemas.xmlsoap.org/soap/encoding/";
		private const string XsiNs = "http://www.w3.org/2001/XMLSchema-instance";
		private const string XsdNs = "http://www.w3.org/2001/XMLSchema";

		// Inline types written with an xsi:type; enums and char carry a type attribute instead.
		private static readonly Type[] xsdTypes = { typeof(string), typeof(bool), typeof(sbyte),
			typeof(byte), typeof(short), typeof(ushort), typeof(int), typeof(uint), typeof(long),
			typeof(ulong), typeof(float), typeof(double), typeof(decimal), typeof(DateTime) };
		private static readonly string[] xsdNames = { "string", "boolean", "byte", "unsignedByte",
			"short", "unsignedShort", "int", "unsignedInt", "long", "unsignedLong", "float", "double",
			"decimal", "dateTime" };

		public SoapFormatter()
		{
			Context = new StreamingContext(StreamingContextStates.All);
		}

		public SerializationBinder Binder { get; set; }

		public StreamingContext Context { get; set; }

		public ISurrogateSelector SurrogateSelector { get; set; }

		/// <summary>
		/// Writes the graph to the stream, which is left open.
		/// </summary>
		public void Serialize(Stream serializationStream, object graph)
		{
			if (graph == null || graph is string)
				throw new NotSupportedException("This stand-in cannot save null or a bare string as the root of a graph.");
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Encoding = new UTF8Encoding(false);
			settings.Indent = true;
			// A \r inside a string is written as &#xD; so that reading does not turn it into \n.
			settings.NewLineHandling = NewLineHandling.Entitize;
			using (XmlWriter writer = XmlWriter.Create(serializationStream, settings))
			{
				writer.WriteStartElement("SOAP-ENV", "Envelope", EnvNs);
				writer.WriteAttributeString("xmlns", "xsi", null, XsiNs);
				writer.WriteAttributeString("xmlns", "xsd", null, XsdNs);
				writer.WriteAttributeString("xmlns", "SOAP-ENC", null, EncNs);
				writer.WriteAttributeString("SOAP-ENV", "encodingStyle", EnvNs, EncNs);
				writer.WriteStartElement("SOAP-ENV", "Body", EnvNs);

				ObjectIDGenerator ids = new ObjectIDGenerator();
				Queue<object> pending = new Queue<object>();
				// The root is written first, so it gets id 1.
				for (pending.Enqueue(graph); pending.Count > 0; )
					WriteObject(writer, pending.Dequeue(), ids, pending);
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Writes one object's element, named after its type's short name (only the type attribute
		/// is read back): an array item by item, an ISerializable object through GetObjectData
		/// (under the type it names, which may differ from its own), and any other serializable
		/// object through its serializable fields.
		/// </summary>
		private void WriteObject(XmlWriter writer, object obj, ObjectIDGenerator ids, Queue<object> pending)
		{
			bool firstTime;
			long id = ids.GetId(obj, out firstTime);
			Type type = obj.GetType();
			Array array = obj as Array;
			SerializationInfo info = new SerializationInfo(type, new FormatterConverter());
			if (array != null ? array.Rank != 1 || array.GetLowerBound(0) != 0 : !type.IsSerializable)
				throw new SerializationException("Type '" + type.AssemblyQualifiedName + "' cannot be serialized: it is not marked as serializable, or is an array that is not one-dimensional and zero-based.");
			if (obj is ISerializable)
				((ISerializable)obj).GetObjectData(info, Context);
			else if (array == null)
			{
				MemberInfo[] members = FormatterServices.GetSerializableMembers(type, Context);
				object[] values = FormatterServices.GetObjectData(obj, members);
				for (int i = 0; i < members.Length; i++)
					info.AddValue(members[i].Name, values[i]);
			}

			string name = info.FullTypeName.Split('[')[0];
			if (array != null)
				writer.WriteStartElement("SOAP-ENC", "Array", EncNs);
			else
				writer.WriteStartElement(XmlConvert.EncodeLocalName(name.Substring(name.LastIndexOfAny(new char[] { '.', '+' }) + 1)));
			writer.WriteAttributeString("id", "ref-" + id.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("type", info.FullTypeName + ", " + info.AssemblyName);
			if (array != null)
				foreach (object item in array)
					WriteMember(writer, "item", item, ids, pending);
			else
				foreach (SerializationEntry entry in info)
					WriteMember(writer, entry.Name, entry.Value, ids, pending);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes one member or array item, queueing a referenced object the first time it is met.
		/// </summary>
		private void WriteMember(XmlWriter writer, string name, object value, ObjectIDGenerator ids, Queue<object> pending)
		{
			writer.WriteStartElement(XmlConvert.EncodeLocalName(name));
			if (value == null)
				writer.WriteAttributeString("xsi", "null", XsiNs, "1");
			else if (value.GetType().IsPrimitive || value is Enum || value is string || value is DateTime || value is decimal)
			{
				int xsd = Array.IndexOf(xsdTypes, value.GetType());
				if (xsd >= 0)
					writer.WriteAttributeString("xsi", "type", XsiNs, "xsd:" + xsdNames[xsd]);
				else
					writer.WriteAttributeString("type", value.GetType().AssemblyQualifiedName);
				writer.WriteString(ToText(value));
			}
			else
			{
				bool firstTime;
				long id = ids.GetId(value, out firstTime);
				if (firstTime)
					pending.Enqueue(value);
				writer.WriteAttributeString("href", "#ref-" + id.ToString(CultureInfo.InvariantCulture));
			}
			writer.WriteEndElement();
		}

		private static string ToText(object value)
		{
			if (value is bool)
				return (bool)value ? "true" : "false";
			if (value is DateTime || value is double || value is float)
				return ((IFormattable)value).ToString(value is DateTime ? "o" : "R", CultureInfo.InvariantCulture);
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Reads a graph written by Serialize. Every object is registered with an ObjectManager,
		/// which runs the ISerializable constructors, resolves IObjectReference objects and finally
		/// raises the IDeserializationCallback events.
		/// </summary>
		public object Deserialize(Stream serializationStream)
		{
			XmlDocument document = new XmlDocument();
			document.PreserveWhitespace = true;
			document.Load(serializationStream);
			XmlNodeList objects = document.SelectNodes("/*[local-name()='Envelope']/*[local-name()='Body']/*");
			if (objects.Count == 0)
				throw new SerializationException("The stream holds no SOAP-ENV:Envelope with objects in its SOAP-ENV:Body.");

			ObjectManager manager = new ObjectManager(null, Context);
			Dictionary<long, Tuple<long, MemberInfo, int[]>> owners = new Dictionary<long, Tuple<long, MemberInfo, int[]>>();
			foreach (XmlElement element in objects)
				ReadObject(element, ParseId(element.GetAttribute("id")), manager, owners);
			manager.DoFixups();
			object root = manager.GetObject(ParseId(((XmlElement)objects[0]).GetAttribute("id")));
			manager.RaiseDeserializationEvent();
			return root;
		}

		/// <summary>
		/// Creates one object, fills in its inline values and records a fixup for each reference.
		/// An ISerializable object only gets its SerializationInfo; the ObjectManager calls its
		/// constructor later. A struct is registered with the field or item holding it (its holder
		/// is written, so read, before it) so that it is copied there again after its own fixups.
		/// </summary>
		private void ReadObject(XmlElement element, long id, ObjectManager manager, Dictionary<long, Tuple<long, MemberInfo, int[]>> owners)
		{
			Type type = Type.GetType(element.GetAttribute("type"), true);
			XmlNodeList children = element.SelectNodes("*");
			object obj = type.IsArray ? Array.CreateInstance(type.GetElementType(), children.Count) : FormatterServices.GetUninitializedObject(type);
			object value;
			long refId;
			SerializationInfo info = null;
			if (type.IsArray)
			{
				Array array = (Array)obj;
				for (int i = 0; i < children.Count; i++)
					if (ReadMember((XmlElement)children[i], out value, out refId))
					{
						manager.RecordArrayElementFixup(id, i, refId);
						owners[refId] = Tuple.Create(id, (MemberInfo)null, new int[] { i });
					}
					else
						array.SetValue(value, i);
			}
			else if (typeof(ISerializable).IsAssignableFrom(type))
			{
				info = new SerializationInfo(type, new FormatterConverter());
				foreach (XmlElement child in children)
				{
					string name = XmlConvert.DecodeName(child.LocalName);
					if (ReadMember(child, out value, out refId))
					{
						// A placeholder, replaced by the ObjectManager before the constructor runs.
						info.AddValue(name, null, typeof(object));
						manager.RecordDelayedFixup(id, name, refId);
					}
					else
						info.AddValue(name, value, value == null ? typeof(object) : value.GetType());
				}
			}
			else
			{
				MemberInfo[] members = FormatterServices.GetSerializableMembers(type, Context);
				object[] values = new object[members.Length];
				Dictionary<string, XmlElement> byName = new Dictionary<string, XmlElement>();
				foreach (XmlElement child in children)
					byName[XmlConvert.DecodeName(child.LocalName)] = child;
				for (int i = 0; i < members.Length; i++)
					if (ReadMember(byName[members[i].Name], out value, out refId))
					{
						manager.RecordFixup(id, members[i], refId);
						owners[refId] = Tuple.Create(id, members[i], (int[])null);
					}
					else
						values[i] = value;
				FormatterServices.PopulateObjectMembers(obj, members, values);
			}

			Tuple<long, MemberInfo, int[]> owner;
			if (type.IsValueType && owners.TryGetValue(id, out owner))
				manager.RegisterObject(obj, id, info, owner.Item1, owner.Item2, owner.Item3);
			else
				manager.RegisterObject(obj, id, info);
		}

		/// <summary>
		/// Reads one member or array item. Returns true, with the object's id, for a reference, and
		/// false, with the value, for an inline value or null.
		/// </summary>
		private static bool ReadMember(XmlElement element, out object value, out long refId)
		{
			value = null;
			refId = 0;
			string href = element.GetAttribute("href");
			if (href != "")
			{
				refId = ParseId(href.TrimStart('#'));
				return true;
			}
			if (element.GetAttribute("null", XsiNs) == "1")
				return false;

			string xsiType = element.GetAttribute("type", XsiNs);
			Type type = xsiType != "" ? xsdTypes[Array.IndexOf(xsdNames, xsiType.Substring(xsiType.IndexOf(':') + 1))]
				: Type.GetType(element.GetAttribute("type"), true);

			string text = element.InnerText;
			if (type.IsEnum)
				value = Enum.Parse(type, text);
			else if (type == typeof(DateTime))
				value = DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
			else
				value = Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
			return false;
		}

		private static long ParseId(string id)
		{
			return long.Parse(id.Substring(id.IndexOf('-') + 1), CultureInfo.InvariantCulture);
		}
	}
}
