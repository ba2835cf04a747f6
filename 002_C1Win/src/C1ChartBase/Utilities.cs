/*
 * Writes objects to XML and reads them back by reflection, plus a few small helpers. Serialize
 * writes an element named after the object's runtime type; MapType then walks its public fields
 * and properties, writing XmlAttribute-marked members as attributes first and the rest as child
 * elements through SerializeType, which recurses into complex values and collections. Deserialize
 * reverses this by matching element and attribute local names to fields, then properties, choosing
 * concrete types from a "type" attribute or an IMemberTypeEncoder, and filling lists through
 * DeserializeArray. The Formatting, Indentation and NonPublic settings are read on each call, and
 * the optional progress provider is notified once per value handled. An ArrayList-backed stack, an
 * untyped pair, and an annotation class that builds .NET format strings and sizes rotated label
 * rectangles complete the code.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace C1.Win.C1ChartBase
{
	/// <summary>
	/// Serializes objects to XML and deserializes them back using reflection.
	/// </summary>
	public class Serializer
	{
		/// <summary>
		/// Copied to the writer's Indentation on each stream-based Serialize call; XmlTextWriter
		/// only applies it when Formatting is Indented.
		/// </summary>
		int _indentation = 4;

		/// <summary>
		/// When set, OnLongOpInProgress is called once for every non-null value SerializeType
		/// writes and for every Deserialize(reader, o, type, elementType) call with a non-null
		/// type, so a caller can report progress during large documents.
		/// </summary>
		IOnLongOpInProgressProvider _onLongOpInProgressProvider;

		public IOnLongOpInProgressProvider OnLongOpInProgressProvider
		{
			get
			{
				return _onLongOpInProgressProvider;
			}
			set
			{
				_onLongOpInProgressProvider = value;
			}
		}

		/// <summary>
		/// Saves the image as PNG into memory and returns the Base64 text of the written bytes; a
		/// null image, an empty result or any exception while saving gives null, and SerializeType
		/// then leaves the member out entirely.
		/// </summary>
		string Encode(Image img)
		{
			if (img == null)
			{
				return null;
			}
			try
			{
				using (MemoryStream mem = new MemoryStream())
				{
					img.Save(mem, System.Drawing.Imaging.ImageFormat.Png);
					int length = (int)mem.Length;
					if (length == 0)
					{
						return null;
					}

					// GetBuffer returns the whole internal buffer, which can be longer than the
					// data, so only the first Length bytes are encoded.
					byte[] buff = mem.GetBuffer();
					string s = Convert.ToBase64String(buff, 0, length);

					mem.Close();

					return s;
				}
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Reverses Encode: Base64 text is decoded into a memory stream rewound to the start so the
		/// image loader reads from byte zero; malformed Base64 makes Convert throw.
		/// </summary>
		Image Decode(string str)
		{
			byte[] buff = Convert.FromBase64String(str);

			MemoryStream mem = new MemoryStream();
			mem.Write(buff, 0, buff.Length);
			mem.Flush();
			mem.Seek(0, System.IO.SeekOrigin.Begin);

			// Image.FromStream needs its stream for the image's lifetime, so the pixels are copied
			// into a new Bitmap, letting the stream be closed below.
			Image result = new Bitmap(Image.FromStream(mem));

			mem.Close();
			return result;
		}

		/// <summary>
		/// Defaults to Formatting.None, so output has no line breaks or indentation unless a caller
		/// sets Indented.
		/// </summary>
		Formatting _formatting;

		public Formatting Formatting
		{
			get
			{
				return _formatting;
			}
			set
			{
				_formatting = value;
			}
		}

		public int Indentation
		{
			get
			{
				return _indentation;
			}
			set
			{
				_indentation = value;
			}
		}

		/// <summary>
		/// In MapType this adds non-public properties, but only those carrying
		/// DesignerSerializationVisibilityAttribute; in Deserialize it adds NonPublic to the
		/// binding flags used to look up properties by name.
		/// </summary>
		bool _nonpublic = false;

		public bool NonPublic
		{
			get
			{
				return _nonpublic;
			}
			set
			{
				_nonpublic = value;
			}
		}

		public void Serialize(Stream stream, object o, XmlSerializerNamespaces namespaces, out XmlTextWriter writer)
		{
			Serialize(stream, o, null, namespaces, out writer);
		}

		public void Serialize(Stream stream, object o, XmlSerializerNamespaces namespaces)
		{
			Serialize(stream, o, null, namespaces);
		}

		public void Serialize(XmlTextWriter writer, object o, XmlSerializerNamespaces namespaces)
		{
			Serialize(writer, o, null, namespaces);
		}

		/// <summary>
		/// Core stream overload that the others delegate to; the writer is created before the
		/// empty-collection check, so it is always handed back and the caller owns closing it.
		/// </summary>
		public void Serialize(Stream stream, object o, MemberInfo mi, XmlSerializerNamespaces namespaces, out XmlTextWriter writer)
		{
			writer = new XmlTextWriter(stream, null);
			writer.Formatting = this.Formatting;
			writer.Indentation = this.Indentation;

			// A collection with no items produces no XML at all, not even a declaration, leaving
			// the stream empty.
			if ((o is ICollection) && ((ICollection)o).Count < 1)
			{
				return;
			}

			writer.WriteStartDocument();
			Serialize(writer, o, mi, namespaces);
			writer.WriteEndDocument();
			writer.Flush();
		}
		
		/// <summary>
		/// Closing an XmlTextWriter also closes the stream beneath it, so the stream cannot be used
		/// after this call.
		/// </summary>
		public void Serialize(Stream stream, object o, MemberInfo mi, XmlSerializerNamespaces namespaces)
		{
			XmlTextWriter writer;
			Serialize(stream, o, mi, namespaces, out writer);
			writer.Close();
		}

		/// <summary>
		/// With a member, the root goes through SerializeType and obeys that member's attributes
		/// (Hidden, DefaultValue, TypeSerialization, collection handling); without one, an element
		/// is always written and the object's members mapped into it.
		/// </summary>
		public void Serialize(XmlTextWriter writer, object o, MemberInfo mi, XmlSerializerNamespaces namespaces)
		{
			if (o == null)
			{
				return;
			}
			
			if (mi != null)
			{
				Type t = o.GetType();
				object[] attr = mi.GetCustomAttributes(true);
				SerializeType(writer, o, t.Name, attr, null, namespaces);
			}
			else
			{
				writer.WriteStartElement(o.GetType().Name);
				writeNamespaces(writer, namespaces);
				MapType(writer, o);
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Returns the XML as text; an empty collection leaves the stream empty, so the result
		/// stays the empty string.
		/// </summary>
		public string Serialize(object o, MemberInfo mi, XmlSerializerNamespaces namespaces)
		{
			string s = "";
			XmlTextWriter writer;
			
			Stream stream = new MemoryStream();

			Serialize(stream, o, mi, namespaces, out writer);

			if (stream.Length > 0)
			{
				// The writer left the position at the end of what it wrote, so it is rewound
				// before reading.
				stream.Position = 0;
				StreamReader sr = new StreamReader(stream);
				
				s = sr.ReadToEnd();
				sr.Close();
			}
			
			writer.Close();
			stream.Close();

			return s;
		}

		/// <summary>
		/// Writes one xmlns declaration per entry; the first six characters of each qualified name
		/// are removed and the remainder is used as the prefix.
		/// </summary>
		private void writeNamespaces(XmlTextWriter writer, XmlSerializerNamespaces namespaces)
		{
			if (namespaces != null)
			{
				XmlQualifiedName[] k = namespaces.ToArray();

				for (int i=0; i<k.Length; i++)
				{
					writer.WriteAttributeString("xmlns", k[i].Name.Remove(0,6), null, k[i].Namespace);
				}
			}
		}

		/// <summary>
		/// The first attribute whose exact type is DesignerSerializationVisibilityAttribute
		/// decides; only Hidden hides, Content counts as visible, and no such attribute means
		/// visible.
		/// </summary>
		private bool isVisible(object[] attributes)
		{
			bool result = true;
			foreach (object o in attributes)
			{
				if (o.GetType().Equals(typeof(DesignerSerializationVisibilityAttribute)))
				{
					result = !(((DesignerSerializationVisibilityAttribute)o).Visibility == DesignerSerializationVisibility.Hidden);
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Follows the ShouldSerializeXxx convention: a public parameterless method named after the
		/// property on the runtime type decides; no such method, or any exception while finding or
		/// invoking it, means serialize.
		/// </summary>
		private bool checkShouldSerialize(object o, PropertyInfo pi)
		{
			try
			{
				// An empty Type array makes GetMethod match only the overload with no parameters.
				Type[] types = (Type[])Array.CreateInstance(typeof(Type), 0);
				Type t = o.GetType();
				MethodInfo mi = t.GetMethod("ShouldSerialize" + pi.Name, types);
				if (mi == null)
				{
					return true;
				}
				return (bool)mi.Invoke(o, null);
			}
			catch
			{
				return true;
			}
		}

		/// <summary>
		/// Members marked XmlAttribute are written before all others because XML attributes must
		/// come before any child content of the open element.
		/// </summary>
		private void MapType(XmlTextWriter writer, object o)
		{
			if (o == null)
			{
				return;
			}

			Type t = o.GetType();

			FieldInfo[] fis = t.GetFields();

			PropertyInfo[] pis = null;

			// GetProperties() with no flags returns public instance and static properties.
			if (!_nonpublic)
			{
				pis = t.GetProperties();
			}

			if (_nonpublic)
			{
				// The non-public list is used only to find which entries of the combined list are
				// non-public; those without DesignerSerializationVisibilityAttribute are dropped.
				BindingFlags flagsnp = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic;
				PropertyInfo[] pisnp = t.GetProperties(flagsnp);
				flagsnp |= BindingFlags.Public;
				pis = t.GetProperties(flagsnp);

				if (pisnp.Length > 0)
				{
					int i = 0;
					int ii = 0;
					int notvisible = 0;
					// The walk advances through the non-public list only on a match, so it relies
					// on those properties appearing in the same relative order within the combined
					// list. Example: combined [A, b, C, d] with b and d non-public and only d
					// attributed nulls b, giving notvisible = 1.
					for (i = 0; i < pis.Length && ii < pisnp.Length; i++)
					{
						if (pis[i].Equals(pisnp[ii]))
						{
							bool a = (pisnp[ii].GetCustomAttributes(typeof(DesignerSerializationVisibilityAttribute), false).Length != 0);
							// "normalize" - if property does not have DesignerSerializationVisibilityAttribute then we should skip it ...
							if (!a)
							{
								pis[i] = null;
								notvisible++;
							}
							ii++;
						}
					}

					if (notvisible > 0)
					{
						// Compacts the array by copying the non-null entries in order, so the
						// example above becomes [A, C, d].
						pisnp = (PropertyInfo[])pis.Clone();
						pis = (PropertyInfo[])Array.CreateInstance(typeof(PropertyInfo), pisnp.Length - notvisible);
						
						i = 0;
						ii = 0;
						for (; ii<pisnp.Length; ii++)
						{
							if (pisnp[ii] != null)
							{
								pis[i] = pisnp[ii];
								i++;
							}
						}
					}
				}
			}

			// GetFields() returns only public fields and statics are skipped; fields bypass
			// isVisible and ShouldSerialize, though SerializeType still honours Hidden and
			// DefaultValue from the attributes passed in.
			foreach (FieldInfo fi in fis)
			{
				if (!fi.IsStatic && fi.GetCustomAttributes(typeof(XmlAttributeAttribute), true).Length != 0)
				{
					object[] attr = fi.GetCustomAttributes(true);
					SerializeType(writer, fi.GetValue(o), fi.Name, attr, null);
				}
			}

			// Attribute-mapped properties must be both readable and writable.
			foreach (PropertyInfo pi in pis)
			{
				if (pi.CanRead && pi.CanWrite && pi.GetCustomAttributes(typeof(XmlAttributeAttribute), true).Length != 0)
				{
					object[] attr = pi.GetCustomAttributes(true);
					if (isVisible(attr) && checkShouldSerialize(o, pi))
					{
						SerializeType(writer, pi.GetValue(o, null), pi.Name, attr, null);
					}
				}
			}

			{
				// The object being mapped can name the types of its own members; SerializeType
				// keeps this encoder only for members marked TypeSerialization.Custom.
				IMemberTypeEncoder mte = null;
				if (o is IMemberTypeEncoder)
				{
					mte = (IMemberTypeEncoder)o;
				}
				foreach (FieldInfo fi in fis)
				{
					if (!fi.IsStatic && fi.GetCustomAttributes(typeof(XmlAttributeAttribute), true).Length == 0)
					{
						object[] attr = fi.GetCustomAttributes(true);
						SerializeType(writer, fi.GetValue(o), fi.Name, attr, mte);
					}
				}

				foreach (PropertyInfo pi in pis)
				{
					// A read-only property is still written when its type is a non-array
					// collection, because Deserialize passes the getter's existing instance in and
					// adds the items to it.
					if (pi.CanRead && (pi.CanWrite || (!pi.PropertyType.IsArray && CFTools.GetInterface(pi.PropertyType, "ICollection") != null)))
					{
						if (pi.GetCustomAttributes(typeof(XmlAttributeAttribute), true).Length == 0)
						{
							object[] attr = pi.GetCustomAttributes(true);
							if (isVisible(attr) && checkShouldSerialize(o, pi))
							{
								SerializeType(writer, pi.GetValue(o, null), pi.Name, attr, mte);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes the "type" attribute; a non-null string from the encoder takes precedence,
		/// otherwise FullName or the short assembly-qualified name is used according to the
		/// setting, and None writes nothing.
		/// </summary>
		private void SerializeTypeName(XmlTextWriter writer, object o, TypeSerialization tns, IMemberTypeEncoder mte)
		{
			string str = null;
			if (mte != null)
			{
				str = mte.TypeToString(o);
			}
			if (str == null)
			{
				if (tns == TypeSerialization.FullName)
				{
					str = o.GetType().FullName;
				}
				else if (tns == TypeSerialization.AssemblyQualifiedName)
				{
					str = GetAssemblyQualifiedTypeName(o.GetType());
				}
			}
			if (str != null)
			{
				writer.WriteAttributeString("type", str);
			}
		}

		private void SerializeType(XmlTextWriter writer, object o, string name, object[] attr, IMemberTypeEncoder mte)
		{
			SerializeType(writer, o, name, attr, mte, null);
		}

		/// <summary>
		/// Writes one value under the given name. Collections and arrays default to Content and
		/// everything else to Visible; the attribute scan can override this, and when several
		/// relevant attributes are present the last one read wins.
		/// </summary>
		private void SerializeType(XmlTextWriter writer, object o, string name, object[] attr, IMemberTypeEncoder mte, XmlSerializerNamespaces namespaces)
		{
			if (o == null)
			{
				return;
			}

			if (OnLongOpInProgressProvider != null)
			{
				OnLongOpInProgressProvider.OnLongOpInProgress();
			}

			bool attribute = false;
			object defaultValue = null;
			string ns = null;

			DesignerSerializationVisibility visibility = DesignerSerializationVisibility.Visible;

			if ((o.GetType().IsArray || (CFTools.GetInterface(o.GetType(), "ICollection") != null)))
			{
				visibility = DesignerSerializationVisibility.Content;
			}

			TypeSerialization ts = TypeSerialization.None;

			foreach (object oi in attr)
			{
				if (oi.GetType().Equals(typeof(TypeSerializationAttribute)))
				{
					ts = ((TypeSerializationAttribute)oi).TypeSerialization;
				}
				else if (oi.GetType().Equals(typeof(DesignerSerializationVisibilityAttribute)))
				{
					visibility = ((DesignerSerializationVisibilityAttribute)oi).Visibility;
				}
				else if (oi.GetType().Equals(typeof(XmlAttributeAttribute)))
				{
					attribute = true;
					ns = ((XmlAttributeAttribute)oi).Namespace;
				}
				else if (oi.GetType().Equals(typeof(XmlElementAttribute)))
				{
					attribute = false;
					bool isNullable = ((XmlElementAttribute)oi).IsNullable;
					ns = ((XmlElementAttribute)oi).Namespace;
				}
				else if (oi.GetType().Equals(typeof(DefaultValueAttribute)))
				{
					defaultValue = ((DefaultValueAttribute)oi).Value;
				}
			}

			if (visibility == DesignerSerializationVisibility.Hidden)
			{
				return;
			}

			// A value equal to its DefaultValue is omitted, keeping output short; Deserialize then
			// leaves the member at whatever the constructor set.
			if (o.Equals(defaultValue))
			{
				return;
			}

			// DefaultValue(0) on an enum member stores an int, which never Equals a boxed enum, so
			// the two are also compared as integers.
			if (o.GetType().IsEnum && defaultValue != null && defaultValue.GetType().Equals(typeof(int)) && (int)o == (int)defaultValue)
			{
				return;
			}

			if (visibility == DesignerSerializationVisibility.Visible)
			{
				// The encoder passed in is discarded unless the member asks for Custom type names.
				if (ts != TypeSerialization.Custom)
				{
					mte = null;
				}

				// Simple values become text: images via Base64 PNG, everything else via an
				// invariant-culture string, so output does not depend on the current culture.
				if (CFTools.IsSimpleType(o))
				{
					string sv;

					if (o is Image)
					{
						sv = Encode((Image)o);
					}
					else
					{
						sv = CFTools.ConvertToInvariantString(o);
					}

					if (sv != null)
					{
						// An attribute cannot carry a type attribute of its own, so simple values
						// written as attributes lose any type information.
						if (attribute)
						{
							writer.WriteAttributeString(name, ns, sv);
							return;
						}
						else
						{
							writer.WriteStartElement(name, ns);
							writeNamespaces(writer, namespaces);
							SerializeTypeName(writer, o, ts, mte);
							writer.WriteString(sv);
							writer.WriteEndElement();
						}
					}
				}
				else
				{
					// Complex values become an element whose children come from MapType, recursing
					// through the object graph.
					writer.WriteStartElement(name, ns);
					writeNamespaces(writer, namespaces);
					SerializeTypeName(writer, o, ts, mte);
					MapType(writer, o);
					writer.WriteEndElement();
				}
			}
			else if (visibility == DesignerSerializationVisibility.Content)
			{
				// An empty collection is omitted entirely, with no empty element written.
				if (((ICollection)o).Count > 0)
				{
					writer.WriteStartElement(name, ns);
					writeNamespaces(writer, namespaces);

					IMemberTypeEncoder collectiontypes = null;

					// The collection itself can name its items, but only when no explicit FullName
					// or AssemblyQualifiedName setting applies.
					if ((ts == TypeSerialization.None) || (ts == TypeSerialization.Custom))
					{
						if (o is IMemberTypeEncoder)
						{
							collectiontypes = (IMemberTypeEncoder)o;
						}
					}

					// Each item receives only a TypeSerializationAttribute carrying the
					// collection's setting, so FullName on the collection writes a type attribute
					// on every item, while DefaultValue and XML mapping attributes do not reach
					// the items.
					object[] a = new object[1];
					a[0] = new TypeSerializationAttribute(ts);

					foreach (object oo in (ICollection)o)
					{
						string s;
						if (collectiontypes != null)
						{
							s = collectiontypes.TypeToString(oo);
						}
						else
						{
							// Without an encoder each item element is named after its runtime
							// type's short name, e.g. a Color item becomes a Color element.
							s = oo.GetType().Name;
						}
						SerializeType(writer, oo, s, a, null);
					}

					writer.WriteEndElement();
				}
			}
		}

		// ------------------- serialization end

		public object Deserialize(Stream stream, Type type)
		{
			// A null XmlResolver stops external resources from being fetched, ignoring whitespace
			// keeps formatting text out of Text nodes, and MoveToContent places the reader on the
			// root element, which the reader overload expects as the current node.
			XmlTextReader reader = new XmlTextReader(stream);
			reader.XmlResolver = null;
			reader.WhitespaceHandling = WhitespaceHandling.None;
			reader.MoveToContent();

			object result = Deserialize(reader, type);

			reader.Close();
			return result;
		}

		public object Deserialize(XmlTextReader reader, Type type)
		{
			return Deserialize(reader, null, type, null);
		}

		/// <summary>
		/// Expects the reader on the element holding this value and returns with it on that
		/// element's end tag, or still on the element if it was empty, so the caller's read loop
		/// continues with the next sibling.
		/// </summary>
		public object Deserialize(XmlTextReader reader, object o, Type type, Type elementType)
		{
			if (type == null)
			{
				return null;
			}

			if (OnLongOpInProgressProvider != null)
			{
				OnLongOpInProgressProvider.OnLongOpInProgress();
			}
			
			BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;

			if (this.NonPublic)
			{
				flags |= BindingFlags.NonPublic;
			}

			if (type.IsArray)
			{
				// Arrays are always rebuilt from the XML and any existing array is ignored; items
				// are gathered in an ArrayList and then copied into an array of the element type.
				ArrayList al = new ArrayList();
				DeserializeArray(reader, type.GetElementType(), al);
				return al.ToArray(type.GetElementType());
			}
			else if (CFTools.GetInterface(type, "IList") != null)
			{
				// An existing list, such as one returned by a read-only property's getter, is
				// filled in place; it is not cleared first, so its earlier items remain.
				if (o == null)
				{
					o = Activator.CreateInstance(type);
				}
                
				if (elementType == null)
				{
					// The element type comes from the enumerator's Current property, e.g. int for
					// a List<int> enumerator and object for an ArrayList.
					IEnumerator ie = ((IEnumerable)o).GetEnumerator();
					PropertyInfo pi = ie.GetType().GetProperty("Current", flags);
					if (pi != null)
					{
						elementType = pi.PropertyType;
					}
					else
					{
						// unknown type ...
						elementType = typeof(object);
					}
				}

				DeserializeArray(reader, elementType, (IList)o);
				return o;
			}
			else
			{
				// Attributes are matched to public fields first, then to properties; the object is
				// created only when a matching member is found, and unmatched attributes,
				// including "type" and xmlns, are ignored.
				if (reader.NodeType == XmlNodeType.Element)
				{
					while (reader.MoveToNextAttribute())
					{
						FieldInfo fi = type.GetField(reader.LocalName);
						if (fi != null)
						{
							if (o == null)
							{
								o = Activator.CreateInstance(type);
							}
							fi.SetValue(o, DeserializeText(reader, fi.FieldType));
						}
						else
						{	
							PropertyInfo pi = type.GetProperty(reader.LocalName, flags);
							if ((pi != null) && (pi.CanWrite))
							{
								if (o == null)
								{
									o = Activator.CreateInstance(type);
								}
                                
								pi.SetValue(o, DeserializeText(reader, pi.PropertyType), null);
							}
						}
					}
				
					reader.MoveToElement();
				}

				// An empty element with no matched attribute is read as text: simple types are
				// converted from an empty string, while other types give null.
				if (reader.IsEmptyElement)
				{
					if (o == null)
					{
						return DeserializeText(reader, type);
					}
					return o;
				}
			}
			
			
			while (reader.Read())
			{
				switch (reader.NodeType)
				{
					case XmlNodeType.Element:
	
						FieldInfo fi = type.GetField(reader.LocalName);

						if (fi != null)
						{
							if (o == null)
							{
								o = Activator.CreateInstance(type);
							}

							// As when writing, the containing object decodes member type names
							// only for members marked TypeSerialization.Custom.
							IMemberTypeEncoder mlt = null;
							object[] attr = fi.GetCustomAttributes(typeof(TypeSerializationAttribute), true);
							if (attr.Length == 1)
							{
								if (((TypeSerializationAttribute)attr[0]).TypeSerialization == TypeSerialization.Custom)
								{
									if (o is IMemberTypeEncoder)
									{
										mlt = (IMemberTypeEncoder)o;
									}
								}
							}
							
							Type foundType = DeserializeType(reader, fi.FieldType, mlt);
							
							Type ect = null;
							object[] cetattr = fi.GetCustomAttributes(typeof(CollectionElementTypeAttribute), true);

							if (cetattr.Length > 0)
							{
								ect = ((CollectionElementTypeAttribute)cetattr[0]).CollectionElementType;
							}

							// The current member value is passed in, so existing nested objects
							// and collections are updated in place rather than replaced.
							object foundValue = Deserialize(reader, fi.GetValue(o), foundType, ect);

							// A null result, such as an empty element of a complex type, leaves
							// the field as it was.
							if (foundValue != null)
							{
								fi.SetValue(o, foundValue);
							}
						}
						else
						{
							PropertyInfo pi;

							pi = type.GetProperty(reader.LocalName, flags);

							if (pi != null)
							{
								if (o == null)
								{
									o = Activator.CreateInstance(type);
								}

								IMemberTypeEncoder mlt = null;
								object[] attr = pi.GetCustomAttributes(typeof(TypeSerializationAttribute), true);
							
								if (attr.Length > 0)
								{
									if  (((TypeSerializationAttribute)attr[0]).TypeSerialization == TypeSerialization.Custom)
									{
										if (o is IMemberTypeEncoder)
										{
											mlt = (IMemberTypeEncoder)o;
										}
									}
								}

								Type foundType = DeserializeType(reader, pi.PropertyType, mlt);

								Type ect = null;
								object[] cetattr = pi.GetCustomAttributes(typeof(CollectionElementTypeAttribute), true);

								if (cetattr.Length > 0)
								{
									ect = ((CollectionElementTypeAttribute)cetattr[0]).CollectionElementType;
								}

								object foundValue = Deserialize(reader, pi.GetValue(o, null), foundType, ect);
							
								// Read-only properties are only updated through the instance their
								// getter returned.
								if (pi.CanWrite && (foundValue != null))
								{
									pi.SetValue(o, foundValue, null);
								}
							}
							else
							{
								// unknown element ... just skip
								int currentDepth = 1;
								while (reader.Read())
								{
									switch (reader.NodeType)
									{
										case XmlNodeType.Element:
											currentDepth++;
											break;
										case XmlNodeType.EndElement:
											currentDepth--;
											break;
									}

									if (currentDepth == 0)
									{
										break;
									}
								}
							}
						}
						break;

					// Text content means this value is simple; DeserializeText converts it and
					// reads on to this element's end tag.
					case XmlNodeType.Text:
						return DeserializeText(reader, type);

					case XmlNodeType.EndElement:
						return o;
				}
			}
			return o;
		}

		/// <summary>
		/// An empty string returns null without parsing; otherwise the text is written to a memory
		/// stream through a StreamWriter and rewound before parsing.
		/// </summary>
		public object Deserialize(string xmlString, Type type)
		{
			object obj = null;

			if (xmlString.Length > 0)
			{
				MemoryStream mem = new MemoryStream();
				
				StreamWriter sw = new StreamWriter(mem);
				sw.Write(xmlString);
				sw.Flush();

				mem.Position = 0;

				obj = Deserialize(mem, type);
				sw.Close();
				mem.Close();
			}

			return obj;
		}

		/// <summary>
		/// Converts the value at the reader's current position when it is an empty element, text
		/// node or attribute; any other position, or a type that is neither Image nor simple,
		/// yields null.
		/// </summary>
		public object DeserializeText(XmlTextReader reader, Type type)
		{
			object o = null;

			if (reader.IsEmptyElement || reader.NodeType == XmlNodeType.Text || reader.NodeType == XmlNodeType.Attribute)
			{
				if (type.Equals(typeof(Image)))
				{
					o = Decode(reader.Value);
				}
				else
				{
					try
					{
						if (CFTools.IsSimpleType(type))
						{
							string text = string.Empty;
							// An empty element is converted from an empty string, not from its
							// Value.
							if (!reader.IsEmptyElement)
							{
								text = reader.Value;
							}
							o = CFTools.ConvertFromInvariantString(type, text);
						}
					}
					catch(Exception ex)
					{
						throw (ex);
					}
				}

				// After a text node the reader moves on to the enclosing end tag, which is the
				// position Deserialize promises its caller.
				if (reader.NodeType == XmlNodeType.Text) 
				{
					while (reader.Read() && reader.NodeType != XmlNodeType.EndElement);
				}
			}

			return o;
		}

		/// <summary>
		/// Chooses the concrete type for the element at the reader: a "type" attribute decoded by
		/// the encoder, then Type.GetType accepted only if assignable to the declared type, then
		/// the encoder applied to the element name, and finally the declared type.
		/// </summary>
		private Type DeserializeType(XmlTextReader reader, Type type, IMemberTypeEncoder mte)
		{
			Type foundType = null;

			if (reader.NodeType == XmlNodeType.Element)
			{
				// Only the first attribute is checked, so a type name is found only when "type" is
				// the first attribute.
				reader.MoveToFirstAttribute();
                
				if (reader.LocalName == "type")
				{
					if (mte != null)
					{
						foundType = mte.StringToType(reader.Value);
					}

					if (foundType == null)
					{
						Type namedType = Type.GetType(reader.Value);
						if (namedType != null && type.IsAssignableFrom(namedType))
						{
							foundType = namedType;
						}
					}
				}

				reader.MoveToElement();

				if (foundType == null && mte != null)
				{
					foundType = mte.StringToType(reader.Name);
				}
			}

			if (foundType == null)
			{
				return type;
			}
			else
			{
				return foundType;
			}
		}

		/// <summary>
		/// Fills the container with one item per child element until the container's end tag; each
		/// child's type is resolved on its own, so items can be of different subclasses.
		/// </summary>
		private void DeserializeArray(XmlTextReader reader, Type elementType, IList container)
		{
			if (reader.IsEmptyElement)
			{
				return;
			}
			if (reader.NodeType != XmlNodeType.Element)
			{
				return;
			}

			reader.MoveToElement();

			IMemberTypeEncoder mte = null;
			if (container is IMemberTypeEncoder)
			{
				mte = (IMemberTypeEncoder)container;
			}

			while (reader.Read())
			{
				switch (reader.NodeType)
				{
					case XmlNodeType.Element:
						Type foundType = DeserializeType(reader, elementType, mte);

						object foundValue = Deserialize(reader, null, foundType, null);
						
						// A null value, e.g. from an empty element of a complex type, is replaced
						// by a new instance made with the resolved type's parameterless
						// constructor, so every child element adds exactly one item.
						if (foundValue == null)
						{
							foundValue = Activator.CreateInstance(foundType);
						}
						container.Add(foundValue);
						break;
					case XmlNodeType.EndElement:
						return;
				}
			}
		}

		/// <summary>
		/// Joins the full type name and the simple assembly name with a comma and omits version,
		/// culture and key, e.g. "System.Drawing.Color,System.Drawing".
		/// </summary>
		internal static string GetAssemblyQualifiedTypeName(Type type)
		{
			return type.FullName + "," + type.Assembly.GetName().Name;
		}
	}

	/// <summary>
	/// Long operation in progress event args - to inform about lengthy operation in progress ...
	/// </summary>
	public class LongOpInProgressArgs : EventArgs
	{
		/// <summary>
		/// the event receiver may set this member to true to force cancellation
		/// in case that the operation generating thise event may be cancelled
		/// maybe not all operations generates this kind of event can be cancelled
		/// and consult the source code.
		/// </summary>
		public bool CancelIfPossible = false;
	}

	/// <summary>
	/// C1Stack - stack implementation based on ArrayList adapted for CF and NCF/A
	/// </summary>
	public class C1Stack : ArrayList
	{
		/// <summary>
		/// The top of the stack is the last list entry, so Push and Pop work at the end of the
		/// list.
		/// </summary>
		public void Push(object o)
		{
			Add(o);
		}

		/// <summary>
		/// Unlike Peek, this does not check for an empty stack; with Count 0 the index is -1 and
		/// the ArrayList indexer throws.
		/// </summary>
		public object Pop()
		{
			int i = this.Count - 1;
			object o = this[i];
			this.RemoveAt(i);
			return o;
		}

		/// <summary>
		/// Returns null on an empty stack, which cannot be told apart from a stored null.
		/// </summary>
		public object Peek()
		{
			int i = this.Count - 1;
			if (i >= 0)
			{
				return this[i];
			}
			else
			{
				return null;
			}
		}

		public object Top
		{
			get
			{
				return Peek();
			}
		}

		public int Length
		{
			get 
			{
				return this.Count;
			}
		}

		public bool IsEmpty
		{
			get 
			{
				return (this.Count == 0);
			}
		}

		public bool IsIndexInBounds(int idx)
		{
			return (idx >= 0 && idx < this.Count);
		}
	}

	/// <summary>
	/// Pair - a pair consisting of two generic-typed objects.
	/// </summary>
	public class Pair
	{
		object _first;
		object _second;

		public object First
		{
			get
			{
				return _first;
			}
			set
			{
				_first = value;
			}
		}

		public object Second
		{
			get
			{
				return _second;
			}
			set
			{
				_second = value;
			}
		}

		/// <summary>
		/// CTOR to create pair object
		/// </summary>
		public Pair()
		{
			_first = null;
			_second = null;
		}

		/// <summary>
		/// CTOR to create pair object with params.
		/// </summary>
		/// <param name="first">first element</param>
		/// <param name="second">second element</param>
		public Pair(object first, object second)
		{
			_first = first;
			_second = second;
		}
	}

	/// <summary>
	/// Annotation formatting and rotated annotation extents.
	/// </summary>
	public class baseChartAnnotation
	{
		#region ------------------ Annotations support

		/// <summary>
		/// Only the sign of this value is read, by getAnnoExtents.
		/// </summary>
		private int m_annoRotation = 0;
		
		private AnnotationFormatEnum m_annoFormat = AnnotationFormatEnum.NumericGeneral;
		private string m_annoFormatString = "";
		private string m_annoDefaultFormatString = "";

		public int AnnotationRotation
		{
			get
			{
				return m_annoRotation;
			}
			set
			{
				if (m_annoRotation != value)
				{
					// C# remainder keeps the sign, so values stay between -359 and 359: 370
					// becomes 10 and -450 becomes -90.
					m_annoRotation = (value % 360);
				}
			}
		}

		public virtual AnnotationFormatEnum AnnoFormat
		{
			get
			{	
				return m_annoFormat;
			}
			set
			{
				if (value != m_annoFormat)
				{
					m_annoFormat = value;
				}
			}
		}

		public virtual string AnnoFormatString
		{
			get
			{
				return m_annoFormatString;
			}
			set
			{
				if (value != m_annoFormatString)
				{
					m_annoFormatString = value;
				}
			}
		}

		public virtual string DefaultAnnoFormatString
		{
			get
			{
				return m_annoDefaultFormatString;
			}
			set
			{
				if (value != m_annoDefaultFormatString)
				{
					m_annoDefaultFormatString = value;
				}
			}
		}

		virtual public string getAnnoFormatString(float av)
		{
			return getAnnoFormatString((double)av);
		}

		/// <summary>
		/// Works in two passes: the first picks a .NET format string for the chosen format, the
		/// second formats the value as a number, as a long in hexadecimal or as a date.
		/// </summary>
		virtual public string getAnnoFormatString(double av)
		{
			AnnotationFormatEnum annoFormat = m_annoFormat;

			string retVal = "g";
			
			AnnotationFormatEnum annoF = annoFormat;
            
			switch (annoF) 
			{
				case AnnotationFormatEnum.NumericManual: 
				case AnnotationFormatEnum.DateManual: 
					// Manual formats use the custom string, then the default string, and otherwise
					// keep "g", so retVal is never empty when its first character is read below.
					if (m_annoFormatString.Length > 0) 
					{
						retVal = m_annoFormatString;
					} 
					else if (m_annoDefaultFormatString.Length > 0) 
					{
						retVal = m_annoDefaultFormatString;
					}
					break;
				case AnnotationFormatEnum.NumericCurrency: 
					retVal = "c";
					break;
				case AnnotationFormatEnum.NumericGeneral: 
					retVal = "g";
					break;
				case AnnotationFormatEnum.NumericExponential: 
					retVal = "e";
					break;
				case AnnotationFormatEnum.NumericPercentage: 
					retVal = "p";
					break;
				case AnnotationFormatEnum.NumericRoundtrip: 
					retVal = "r";
					break;
				case AnnotationFormatEnum.NumericHexadecimal: 
					retVal = "x";
					break;

				case AnnotationFormatEnum.DateShort: 
					retVal = "d";
					break;
				case AnnotationFormatEnum.DateLong: 
					retVal = "D";
					break;
				case AnnotationFormatEnum.DateFullShortTime: 
					retVal = "f";
					break;
				case AnnotationFormatEnum.DateFull: 
					retVal = "F";
					break;
				case AnnotationFormatEnum.DateGeneralShortTime: 
					retVal = "g";
					break;
				case AnnotationFormatEnum.DateGeneral: 
					retVal = "G";
					break;
				case AnnotationFormatEnum.DateMonth: 
					retVal = "m";
					break;
				case AnnotationFormatEnum.DateRFC1123: 
					retVal = "r";
					break;
				case AnnotationFormatEnum.DateSortable: 
					retVal = "s";
					break;
				case AnnotationFormatEnum.DateShortTime: 
					retVal = "t";
					break;
				case AnnotationFormatEnum.DateLongTime: 
					retVal = "T";
					break;
				case AnnotationFormatEnum.DateUniversalSortable: 
					retVal = "u";
					break;
				case AnnotationFormatEnum.DateUniversal: 
					retVal = "U";
					break;
				case AnnotationFormatEnum.DateYear: 
					retVal = "y";
					break;
				default:
					break;
			}

			// A manual format beginning with x or X is switched to hexadecimal because double
			// cannot be formatted as hex; e.g. "X4" applied to 255.7 formats (long)255 as "00FF".
			if (annoFormat == AnnotationFormatEnum.NumericManual && ("xX".IndexOf(retVal.Substring(0,1)) >= 0))
			{
				annoFormat = AnnotationFormatEnum.NumericHexadecimal;
			}

			AnnotationFormatEnum annoF2 = annoFormat;
			switch (annoF2) 
			{
				case AnnotationFormatEnum.NumericManual:
				case AnnotationFormatEnum.NumericCurrency:
				case AnnotationFormatEnum.NumericGeneral:
				case AnnotationFormatEnum.NumericExponential:
				case AnnotationFormatEnum.NumericPercentage:
				case AnnotationFormatEnum.NumericRoundtrip:
					try {
						// A custom string the number formatter rejects falls back to the plain
						// default ToString output; formatting uses the current culture.
						retVal = av.ToString(retVal);
					} catch (Exception) {
						retVal = av.ToString();
					}
					break;

				case AnnotationFormatEnum.NumericHexadecimal:
					// The cast truncates toward zero, so 255.7 and -255.7 become 255 and -255.
					long lv = (long)av;
					try {
						retVal = lv.ToString(retVal);
					} catch (Exception) {
						retVal = av.ToString();
					}
					break;

				case AnnotationFormatEnum.DateManual:
				case AnnotationFormatEnum.DateShort:
				case AnnotationFormatEnum.DateLong:
				case AnnotationFormatEnum.DateFullShortTime:
				case AnnotationFormatEnum.DateFull:
				case AnnotationFormatEnum.DateGeneralShortTime:
				case AnnotationFormatEnum.DateGeneral:
				case AnnotationFormatEnum.DateMonth:
				case AnnotationFormatEnum.DateRFC1123:
				case AnnotationFormatEnum.DateSortable:
				case AnnotationFormatEnum.DateShortTime:
				case AnnotationFormatEnum.DateLongTime:
				case AnnotationFormatEnum.DateUniversalSortable:
				case AnnotationFormatEnum.DateUniversal:
				case AnnotationFormatEnum.DateYear:
					try {
						// The value goes to CFDateTime.FromOADate, and any exception in that
						// conversion or in formatting gives the text "InvalidDate".
						DateTime dt = CFDateTime.FromOADate(av);
						retVal = dt.ToString(retVal);						
					} catch (Exception) {
						retVal = "InvalidDate";
					}
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Describes one label: rf supplies the text size, pfRot the anchor point, and atStart
		/// whether the text begins or ends at that anchor. The matrix is created here as identity
		/// and is read by getAnnoExtents; copies of this struct share the same Matrix object, so
		/// Dispose on one copy affects all of them.
		/// </summary>
		public struct baseAnnoTextRectData
		{
			public bool atStart; // alignment ...
			public C1.Win.C1Chart.PointF pfRot;
			public RectangleF rf;

			internal Matrix m;
			
			public baseAnnoTextRectData(bool atStart, C1.Win.C1Chart.PointF pfRot, RectangleF rf)
			{
				this.atStart = atStart;
				this.pfRot = pfRot;
				this.rf = rf;

				m = new Matrix();
			}

			public void Dispose()
			{
				if (m != null)
				{
					m.Dispose();
				}
			}
		}

		/// <summary>
		/// Treats matrix elements 0 and 1 as the cosine and sine of the rotation and returns the
		/// axis-aligned box around the rotated text: width |w·cos|+|h·sin| and height
		/// |w·sin|+|h·cos|. Example: a 100×20 label at 90° gives a 20×100 box.
		/// </summary>
		public RectangleF getAnnoExtents(baseAnnoTextRectData atd)
		{
			float[] me = atd.m.Elements;

			SizeF szf = new SizeF(atd.rf.Width, atd.rf.Height);

			float w11 = szf.Width * me[0];
			float w21 = szf.Width * me[1];

			float h11 = szf.Height * me[0];
			float h21 = szf.Height * me[1];

			RectangleF rfRet = new RectangleF(atd.pfRot.X, atd.pfRot.Y, 
				Math.Abs(w11) + Math.Abs(h21),
				Math.Abs(w21) + Math.Abs(h11));

			// The offset branch follows the sign of AnnotationRotation, not the matrix. At 0° with
			// a 100×20 label, atStart shifts Y up by 10 so the text's height is centred on the
			// anchor; otherwise X also moves left by 100 so the text ends at the anchor.
			if (atd.atStart)
			{
				if (m_annoRotation >= 0)
				{
					rfRet.X -= h21 / 2f; // left
					rfRet.Y -= h11 / 2f; // up
				}
				else
				{
					rfRet.X += h21 / 2f; // right
					rfRet.Y += w21 - h11  / 2f; // up
				}
			}
			else
			{
				if (m_annoRotation >= 0)
				{
					rfRet.X -= w11 + h21 / 2f; // left
					rfRet.Y -= w21 + h11 /2f; // up
				}
				else
				{
					rfRet.X -= w11 - h21/ 2f; // right
					rfRet.Y += h11 / 2f; // up
				}
			}

			return rfRet;
		}

		#endregion // annotations

	}
}
