// Stand-in-only: one plain JSON format for a GameObject tree (Unity's own file formats are not available here).
// It serves prefab files (Assets/Resources/<path>.prefab), ScriptableObject and animation clip asset files
// (Assets/Resources/<path>.asset: {"type": "<class name>", "fields": {...}}) and the Unity Serializer stand-in's save files.
// An object: {"name", "active", "layer", "tag", "id" (its UniqueIdentifier id, save files), "prefab" (Resources path of
// the registered prefab it came from, save files), "position", "rotation", "scale" (local; a rotation is a quaternion
// [x,y,z,w] or Euler angles [x,y,z]), "components": [{"type": "<full type name>", "enabled", "fields": {name: value}}],
// "children": [...]}. Every key may be left out.
// Values: numbers, booleans, strings; enums by name (or number); Vector2/3/4, Quaternion, Color, Color32, Rect as
// arrays [x, y, ...] (or objects {"x": ...}); LayerMask {"value"}, AnimationCurve {"keys"}; arrays and List<T> as arrays;
// other classes and structs as objects of their fields ("$type" when the value's class is not the field's).
// A reference to a Unity object is {"ref": "<path in the tree>"} (child names joined by "/", "" for the root, "name#n"
// for the n-th later sibling of the same name), {"resource": "<Resources path>", "type": "<asset type>"} for an asset
// loaded from Resources, {"id": "<UniqueIdentifier id>"} (save files) for an identified object outside the tree, each
// with "component": "<type>" (and "index" n for the n-th of that type) when it points at a component; or null.
// A reference to anything else is left out, so loading keeps the field's current value.
// Fields: prefabs and assets keep those Unity serializes; save files those Unity Serializer keeps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	internal static class ObjectTree
	{
		// Paths of the assets Resources.Load handed out, so references to them can be written.
		internal static readonly ConditionalWeakTable<Object, string> resourcePaths = new ConditionalWeakTable<Object, string>();
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { WriteIndented = true, NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals };
		static readonly JsonNode omit = JsonValue.Create("omit");
		static readonly Dictionary<Type, string[]> members = new Dictionary<Type, string[]>
		{
			{ typeof(Vector2), new[] { "x", "y" } }, { typeof(Vector3), new[] { "x", "y", "z" } },
			{ typeof(Vector4), new[] { "x", "y", "z", "w" } }, { typeof(Quaternion), new[] { "x", "y", "z", "w" } },
			{ typeof(Color), new[] { "r", "g", "b", "a" } }, { typeof(Color32), new[] { "r", "g", "b", "a" } },
			{ typeof(Rect), new[] { "x", "y", "width", "height" } }, { typeof(LayerMask), new[] { "value" } },
			{ typeof(AnimationCurve), new[] { "keys" } },
		};
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		static bool gameAssemblyTried;

		// What a file keeps and how it is loaded: by default as Unity does for prefabs and assets
		// (built fresh); the Unity Serializer stand-in overrides it for save files (matched to the scene).
		internal class Rules
		{
			internal virtual bool matchExisting { get { return false; } }
			internal virtual IEnumerable<FieldInfo> Fields(Type type) { return Engine.SerializedFields(type).Where(f => f.DeclaringType != typeof(Behaviour)); }
			internal virtual bool Keeps(Type componentType) { return true; }
			internal virtual string Id(GameObject go) { return null; }
			internal virtual string Prefab(GameObject go) { return null; }
		}
		static readonly Rules unity = new Rules();

		public static GameObject LoadPrefab(string json)
		{
			var reader = new Reader(unity);
			GameObject root = reader.Load((JsonObject)JsonNode.Parse(json));
			Engine.MakePrefab(root);
			foreach (var p in reader.placed) p.Key.activeFlag = (bool?)p.Value["active"] ?? true;
			return root;
		}

		public static Object LoadAsset(string json)
		{
			JsonObject node = (JsonObject)JsonNode.Parse(json);
			Type type = FindType((string)node["type"]);
			if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type) && type != typeof(AnimationClip))
			{
				Debug.LogError("Asset file: unknown asset type " + node["type"]);
				return null;
			}
			Object asset = (Object)Activator.CreateInstance(type, true);
			new Reader(unity).SetFields(asset, node["fields"] as JsonObject);
			return asset;
		}

		// Indented, with arrays of plain values on one line.
		internal static string Write(GameObject root, Rules rules)
		{
			string json = new Writer(rules, root).Node(root).ToJsonString(options);
			return Regex.Replace(json, @"\[\r?\n\s*((?:[-\w.+]+)(?:,\r?\n\s*[-\w.+]+)*)\r?\n\s*\]", m => "[" + Regex.Replace(m.Groups[1].Value, @",\r?\n\s*", ", ") + "]");
		}

		// Loads a tree; returns its objects, parents first.
		internal static List<GameObject> Read(string json, Rules rules)
		{
			var reader = new Reader(rules);
			reader.Load((JsonObject)JsonNode.Parse(json));
			return reader.placed.Select(p => p.Key).ToList();
		}

		internal static Type FindType(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			if (types.TryGetValue(name, out Type found)) return found;
			if (!gameAssemblyTried)
			{
				gameAssemblyTried = true;
				try { Assembly.Load("Assembly-CSharp"); } catch (Exception) { }
			}
			Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
			found = assemblies.Select(a => a.GetType(name, false)).FirstOrDefault(t => t != null)
				?? assemblies.Where(a => !a.IsDynamic && !a.GetName().Name.StartsWith("System") && !a.GetName().Name.StartsWith("Microsoft"))
					.SelectMany(TypesOf).FirstOrDefault(t => t.Name == name);
			if (found != null) types[name] = found;
			return found;
		}

		static IEnumerable<Type> TypesOf(Assembly a)
		{
			try { return a.GetTypes(); }
			catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
		}

		static IEnumerable<GameObject> Children(GameObject go) { return go.transform.children.Select(t => t.gameObject).Where(g => !g.destroyed); }
		static string Join(string path, string segment) { return path.Length == 0 ? segment : path + "/" + segment; }
		static string Segment(string name, Dictionary<string, int> seen)
		{
			seen.TryGetValue(name, out int n);
			seen[name] = n + 1;
			return n == 0 ? name : name + "#" + n;
		}
		static bool IsList(Type t) { return t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }
		static Type ElementOf(Type t) { return t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0]; }
		static MemberInfo Member(Type t, string name) { return (MemberInfo)t.GetField(name) ?? t.GetProperty(name); }
		static Type TypeOf(MemberInfo m) { return m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType; }
		static int IndexOf(Component c) { return c.gameObject.components.Where(x => x.GetType() == c.GetType() && !x.destroyed).ToList().IndexOf(c); }
		static object Create(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
		}

		sealed class Writer
		{
			readonly Rules rules;
			readonly Dictionary<GameObject, string> paths = new Dictionary<GameObject, string>();

			internal Writer(Rules rules, GameObject root) { this.rules = rules; Paths(root, ""); }

			void Paths(GameObject go, string path)
			{
				paths[go] = path;
				var seen = new Dictionary<string, int>();
				foreach (GameObject child in Children(go)) Paths(child, Join(path, Segment(child.name, seen)));
			}

			internal JsonObject Node(GameObject go)
			{
				var node = new JsonObject { ["name"] = go.name, ["active"] = go.activeSelf, ["layer"] = go.layer, ["tag"] = go.tag };
				if (rules.Id(go) is string id) node["id"] = id;
				if (rules.Prefab(go) is string prefab) node["prefab"] = prefab;
				node["position"] = Value(go.transform.localPosition, typeof(Vector3), 0);
				node["rotation"] = Value(go.transform.localRotation, typeof(Quaternion), 0);
				node["scale"] = Value(go.transform.localScale, typeof(Vector3), 0);
				var components = new JsonArray();
				foreach (Component c in go.components)
				{
					if (c.destroyed || c is Transform || !rules.Keeps(c.GetType())) continue;
					var cn = new JsonObject { ["type"] = c.GetType().FullName };
					if (c is Behaviour b) cn["enabled"] = b.enabled;
					cn["fields"] = Fields(c, 0);
					components.Add(cn);
				}
				node["components"] = components;
				node["children"] = new JsonArray(Children(go).Select(child => (JsonNode)Node(child)).ToArray());
				return node;
			}

			JsonObject Fields(object obj, int depth)
			{
				var node = new JsonObject();
				foreach (FieldInfo f in rules.Fields(obj.GetType()))
				{
					JsonNode v = Value(f.GetValue(obj), f.FieldType, depth);
					if (v != omit) node[f.Name] = v;
				}
				return node;
			}

			JsonNode Value(object value, Type declared, int depth)
			{
				if (value == null) return null;
				Type type = value.GetType();
				if (value is Object o) return Ref(o);
				if (type.IsEnum) return JsonValue.Create(value.ToString());
				if (type.IsPrimitive || value is string || value is decimal) return JsonSerializer.SerializeToNode(value, type, options);
				if (depth > 20 || value is Delegate) return omit;
				if (members.TryGetValue(type, out string[] names))
				{
					JsonNode[] values = names.Select(n => { MemberInfo m = Member(type, n); return Value(m is FieldInfo f ? f.GetValue(value) : ((PropertyInfo)m).GetValue(value), TypeOf(m), depth + 1); }).ToArray();
					if (names.Length > 1 && values.All(v => v is JsonValue && v != omit)) return new JsonArray(values);
					var obj = new JsonObject();
					for (int i = 0; i < names.Length; i++) if (values[i] != omit) obj[names[i]] = values[i];
					return obj;
				}
				if (IsList(type))
				{
					var list = new JsonArray();
					foreach (object item in (IList)value)
					{
						JsonNode v = Value(item, ElementOf(type), depth + 1);
						list.Add(v == omit ? null : v);
					}
					return list;
				}
				if (type.Assembly == typeof(object).Assembly || value is IEnumerable) return omit;
				JsonObject node = Fields(value, depth + 1);
				if (type != declared && !type.IsValueType) node["$type"] = type.FullName;
				return node;
			}

			JsonNode Ref(Object o)
			{
				if (!Object.IsAlive(o)) return null;
				GameObject go = o as GameObject ?? (o as Component)?.gameObject;
				JsonObject node;
				if (go != null && paths.TryGetValue(go, out string path)) node = new JsonObject { ["ref"] = path };
				else if (resourcePaths.TryGetValue(go ?? o, out string resource)) node = new JsonObject { ["resource"] = resource, ["type"] = (go ?? o).GetType().FullName };
				else if (go != null && rules.Id(go) is string id) node = new JsonObject { ["id"] = id };
				else return omit;
				if (o is Component c)
				{
					node["component"] = c.GetType().FullName;
					if (IndexOf(c) > 0) node["index"] = IndexOf(c);
				}
				return node;
			}
		}

		sealed class Reader
		{
			readonly Rules rules;
			readonly Dictionary<string, GameObject> byPath = new Dictionary<string, GameObject>();
			readonly Dictionary<string, GameObject> byId = new Dictionary<string, GameObject>();
			readonly HashSet<GameObject> claimed = new HashSet<GameObject>();
			readonly List<KeyValuePair<Component, JsonObject>> components = new List<KeyValuePair<Component, JsonObject>>();
			internal readonly List<KeyValuePair<GameObject, JsonObject>> placed = new List<KeyValuePair<GameObject, JsonObject>>();

			internal Reader(Rules rules)
			{
				this.rules = rules;
				if (rules.matchExisting)
					foreach (GameObject go in Engine.SceneObjects())
						if (rules.Id(go) is string id) byId[id] = go;
			}

			// Places every object (new ones inactive), then sets active flags (save files: Awake runs
			// before the data arrives, as in Unity Serializer), then the fields.
			internal GameObject Load(JsonObject root)
			{
				GameObject go = Place(root, null, "");
				if (rules.matchExisting)
					foreach (var p in placed) if (p.Key) p.Key.SetActive((bool?)p.Value["active"] ?? true);
				foreach (var c in components)
				{
					if (c.Key.destroyed) continue;
					SetFields(c.Key, c.Value["fields"] as JsonObject);
					if (c.Key is Behaviour b && (bool?)c.Value["enabled"] is bool on) b.enabled = on;
				}
				return go;
			}

			GameObject Place(JsonObject node, Transform parent, string path)
			{
				string name = (string)node["name"] ?? "GameObject", id = (string)node["id"];
				GameObject go = null;
				if (rules.matchExisting)
				{
					if (id != null && byId.TryGetValue(id, out GameObject found) && !found.destroyed && !claimed.Contains(found)) go = found;
					if (go == null && parent != null) go = Children(parent.gameObject).FirstOrDefault(g => g.name == name && !claimed.Contains(g));
					if (go == null && (string)node["prefab"] is string prefab && Resources.Load(prefab, typeof(GameObject)) is GameObject asset)
						go = (GameObject)Object.Instantiate(asset);
				}
				go = go ?? new GameObject(name, false);
				claimed.Add(go);
				byPath[path] = go;
				if (id != null) byId[id] = go;
				placed.Add(new KeyValuePair<GameObject, JsonObject>(go, node));
				go.name = name;
				go.layer = (int?)node["layer"] ?? go.layer;
				go.tag = (string)node["tag"] ?? go.tag;
				Transform t = go.transform;
				if (parent != null && t.parentTransform != parent) t.SetParent(parent, false);
				if (node["position"] is JsonNode position) t.localPosition = (Vector3)Value(position, typeof(Vector3));
				if (node["rotation"] is JsonArray euler && euler.Count == 3) t.localRotation = Quaternion.Euler((Vector3)Value(euler, typeof(Vector3)));
				else if (node["rotation"] is JsonNode rotation) t.localRotation = (Quaternion)Value(rotation, typeof(Quaternion));
				if (node["scale"] is JsonNode scale) t.localScale = (Vector3)Value(scale, typeof(Vector3));
				var counts = new Dictionary<Type, int>();
				foreach (JsonObject cn in (node["components"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
				{
					Type type = FindType((string)cn["type"]);
					if (type == null || !typeof(Component).IsAssignableFrom(type))
					{
						Debug.LogWarning("Object file: unknown component type " + cn["type"] + " on " + name);
						continue;
					}
					if (type == typeof(Transform)) continue;
					counts.TryGetValue(type, out int k);
					counts[type] = k + 1;
					Component c = go.components.Where(x => x.GetType() == type && !x.destroyed).ElementAtOrDefault(k) ?? go.AddComponent(type);
					components.Add(new KeyValuePair<Component, JsonObject>(c, cn));
				}
				var seen = new Dictionary<string, int>();
				foreach (JsonObject child in (node["children"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
					Place(child, t, Join(path, Segment((string)child["name"] ?? "GameObject", seen)));
				return go;
			}

			internal void SetFields(object obj, JsonObject fields)
			{
				if (fields == null) return;
				foreach (FieldInfo f in rules.Fields(obj.GetType()))
				{
					if (!fields.TryGetPropertyValue(f.Name, out JsonNode v)) continue;
					try { f.SetValue(obj, Value(v, f.FieldType)); }
					catch (Exception e) { Debug.LogWarning("Object file: cannot read " + obj.GetType().Name + "." + f.Name + ": " + e.Message); }
				}
			}

			object Value(JsonNode node, Type type)
			{
				type = Nullable.GetUnderlyingType(type) ?? type;
				if (node == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
				if (typeof(Object).IsAssignableFrom(type)) return Ref(node as JsonObject, type);
				if (type.IsEnum) return node.GetValueKind() == JsonValueKind.String ? Enum.Parse(type, (string)node, true) : Enum.ToObject(type, (long)node);
				if (type.IsPrimitive || type == typeof(string) || type == typeof(decimal)) return node.Deserialize(type, options);
				if (members.TryGetValue(type, out string[] names))
				{
					object value = Create(type);
					for (int i = 0; i < names.Length; i++)
					{
						JsonNode m = node is JsonArray a ? (i < a.Count ? a[i] : null) : node[names[i]];
						if (m == null) continue;
						MemberInfo mi = Member(type, names[i]);
						object v = Value(m, TypeOf(mi));
						if (mi is FieldInfo f) f.SetValue(value, v); else ((PropertyInfo)mi).SetValue(value, v);
					}
					return value;
				}
				if (IsList(type))
				{
					var items = ((JsonArray)node).Select(item => Value(item, ElementOf(type))).ToList();
					if (type.IsArray)
					{
						Array array = Array.CreateInstance(type.GetElementType(), items.Count);
						for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
						return array;
					}
					IList list = (IList)Activator.CreateInstance(type);
					foreach (object item in items) list.Add(item);
					return list;
				}
				JsonObject obj = (JsonObject)node;
				object result = Create(FindType((string)obj["$type"]) ?? type);
				SetFields(result, obj);
				return result;
			}

			Object Ref(JsonObject node, Type type)
			{
				if (node == null) return null;
				Object found = null;
				if ((string)node["ref"] is string path) found = byPath.TryGetValue(path, out GameObject go) ? go : null;
				else if ((string)node["id"] is string id) found = byId.TryGetValue(id, out GameObject go) && !go.destroyed ? go : null;
				else if ((string)node["resource"] is string resource) found = Resources.Load(resource, FindType((string)node["type"]) ?? typeof(Object));
				if (found is GameObject owner && (node["component"] != null || typeof(Component).IsAssignableFrom(type)))
				{
					Type wanted = FindType((string)node["component"]);
					found = owner.components.Where(c => !c.destroyed && (wanted != null ? c.GetType() == wanted : type.IsInstanceOfType(c)))
						.ElementAtOrDefault((int?)node["index"] ?? 0);
				}
				return found != null && type.IsInstanceOfType(found) ? found : null;
			}
		}
	}
}
