// Stand-in for the Unity engine (not the engine itself): objects, the hierarchy, components and
// copying. Our own code, written from what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destruido;

		public static bool operator ==(Object a, Object b)
		{
			bool na = a is null || a.destruido, nb = b is null || b.destruido;
			if (na || nb) return na && nb;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj) { Motor.Destruir(obj, 0f); }
		public static void Destroy(Object obj, float segundos) { Motor.Destruir(obj, segundos); }

		public static T Instantiate<T>(T original) where T : Object
		{
			return Copiar(original, null, null, null);
		}
		public static T Instantiate<T>(T original, Transform padre) where T : Object
		{
			return Copiar(original, null, null, padre);
		}
		public static T Instantiate<T>(T original, Vector3 posicion, Quaternion rotacion) where T : Object
		{
			return Copiar(original, posicion, rotacion, null);
		}
		public static T Instantiate<T>(T original, Vector3 posicion, Quaternion rotacion, Transform padre) where T : Object
		{
			return Copiar(original, posicion, rotacion, padre);
		}

		static T Copiar<T>(T original, Vector3? posicion, Quaternion? rotacion, Transform padre) where T : Object
		{
			GameObject go = original as GameObject ?? ((Component)(Object)original).gameObject;
			var mapa = new Dictionary<Object, Object>();
			GameObject copia = CopiarArbol(go, mapa);
			copia.name = go.name + "(Clone)";
			Transform t = copia.transform;
			if (padre != null) t.PonerPadre(padre);
			if (posicion.HasValue) { t.position = posicion.Value; t.rotation = rotacion.Value; }
			foreach (var par in mapa) if (par.Value is Component comp) comp.CopiarDe((Component)par.Key, mapa);
			if (copia.activeInHierarchy) Motor.Activar(copia);
			return (T)(original is GameObject ? copia : mapa[original]);
		}

		static GameObject CopiarArbol(GameObject go, Dictionary<Object, Object> mapa)
		{
			var copia = new GameObject(go.name, go.transform);
			copia.tag = go.tag;
			copia.activo = go.activo;
			mapa[go] = copia;
			foreach (Component c in go.componentes)
			{
				Component nuevo = c is Transform ? copia.transform : c.NuevaCopia();
				if (!(c is Transform)) copia.Agregar(nuevo, false);
				mapa[c] = nuevo;
			}
			foreach (Transform hijo in go.transform.hijos)
				CopiarArbol(hijo.gameObject, mapa).transform.PonerPadre(copia.transform);
			return copia;
		}

		internal static object Mapear(object valor, Dictionary<Object, Object> mapa)
		{
			if (valor is GameObject g) return mapa.TryGetValue(g, out Object o) ? o : g;
			if (valor is Component c) return mapa.TryGetValue(c, out Object o2) ? o2 : c;
			if (valor is Object[] arreglo)
			{
				var nuevo = (Array)arreglo.Clone();
				for (int i = 0; i < arreglo.Length; i++) nuevo.SetValue(Mapear(arreglo[i], mapa), i);
				return nuevo;
			}
			return valor;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool activo = true;
		internal bool prefab;
		internal readonly List<Component> componentes = new List<Component>();
		public Transform transform { get; }

		public GameObject(string nombre)
		{
			name = nombre;
			transform = new Transform();
			transform.gameObject = this;
			componentes.Add(transform);
			Motor.raices.Add(this);
		}
		// Copies keep the original's local transform.
		internal GameObject(string nombre, Transform modelo) : this(nombre)
		{
			transform.localPosition = modelo.localPosition;
			transform.localRotation = modelo.localRotation;
			transform.localScale = modelo.localScale;
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activo; } }
		public bool activeInHierarchy
		{
			get { return activo && !destruido && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		internal bool EsPrefab { get { return transform.root.gameObject.prefab; } }

		public bool CompareTag(string t) { return tag == t; }

		public void SetActive(bool valor)
		{
			if (activo == valor) return;
			if (valor)
			{
				activo = true;
				if (activeInHierarchy) Motor.Activar(this);
			}
			else
			{
				if (activeInHierarchy) Motor.Desactivar(this);
				activo = false;
			}
		}

		// The host builds scenes with this; the scripts never call it.
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Agregar(c);
			return c;
		}
		internal void Agregar(Component c, bool registrar = true)
		{
			c.gameObject = this;
			componentes.Add(c);
			if (registrar && c is Behaviour b) b.Registrar();
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in componentes) if (c is T t && !c.destruido) return t;
			return null;
		}
		public T[] GetComponents<T>() where T : class
		{
			var lista = new List<T>();
			foreach (Component c in componentes) if (c is T t && !c.destruido) lista.Add(t);
			return lista.ToArray();
		}
		// Searches inactive children too.
		public T GetComponentInChildren<T>() where T : class
		{
			T propio = GetComponent<T>();
			if (propio != null) return propio;
			foreach (Transform hijo in transform.hijos)
			{
				T t = hijo.gameObject.GetComponentInChildren<T>();
				if (t != null) return t;
			}
			return null;
		}
		public T[] GetComponentsInChildren<T>() where T : class
		{
			var lista = new List<T>();
			Juntar(lista);
			return lista.ToArray();
		}
		void Juntar<T>(List<T> lista) where T : class
		{
			lista.AddRange(GetComponents<T>());
			foreach (Transform hijo in transform.hijos) hijo.gameObject.Juntar(lista);
		}

		public static GameObject[] FindGameObjectsWithTag(string t)
		{
			var lista = new List<GameObject>();
			foreach (GameObject go in Motor.Objetos()) if (go.tag == t && go.activeInHierarchy) lista.Add(go);
			return lista.ToArray();
		}
		public static GameObject FindGameObjectWithTag(string t)
		{
			GameObject[] todos = FindGameObjectsWithTag(t);
			return todos.Length > 0 ? todos[0] : null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public bool CompareTag(string t) { return gameObject.tag == t; }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : class { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }

		// Engine parts copy their whole state; scripts override this below.
		internal virtual Component NuevaCopia() { return (Component)MemberwiseClone(); }
		internal virtual void CopiarDe(Component original, Dictionary<Object, Object> mapa) { }
		internal virtual void AlActivar() { }
		internal virtual void AlDesactivar() { }
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform padre;
		internal readonly List<Transform> hijos = new List<Transform>();

		public Transform parent { get { return padre; } }
		public Transform root { get { return padre == null ? this : padre.root; } }
		public int childCount { get { return hijos.Count; } }
		public Transform GetChild(int i) { return hijos[i]; }

		internal void PonerPadre(Transform nuevo)
		{
			if (padre != null) padre.hijos.Remove(this); else Motor.raices.Remove(gameObject);
			padre = nuevo;
			if (padre != null) padre.hijos.Add(this); else Motor.raices.Add(gameObject);
		}
		// The host builds scenes with this; the scripts never call it.
		public void SetParent(Transform nuevo) { PonerPadre(nuevo); }
		internal void Soltar()
		{
			if (padre != null) padre.hijos.Remove(this); else Motor.raices.Remove(gameObject);
		}

		Vector3 EscalaMundo { get { return padre == null ? localScale : Vector3.Scale(padre.EscalaMundo, localScale); } }

		public Vector3 position
		{
			get { return padre == null ? localPosition : padre.position + padre.rotation * Vector3.Scale(padre.EscalaMundo, localPosition); }
			set
			{
				if (padre == null) { localPosition = value; return; }
				Vector3 v = Quaternion.Inverse(padre.rotation) * (value - padre.position);
				Vector3 e = padre.EscalaMundo;
				localPosition = new Vector3(e.x == 0 ? 0 : v.x / e.x, e.y == 0 ? 0 : v.y / e.y, e.z == 0 ? 0 : v.z / e.z);
			}
		}
		public Quaternion rotation
		{
			get { return padre == null ? localRotation : padre.rotation * localRotation; }
			set { localRotation = padre == null ? value : Quaternion.Inverse(padre.rotation) * value; }
		}
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
		public void Rotate(Vector3 angulos, Space espacio)
		{
			if (espacio == Space.World) rotation = Quaternion.Euler(angulos) * rotation;
			else Rotate(angulos.x, angulos.y, angulos.z);
		}
	}

	public class Behaviour : Component
	{
		bool habilitado = true;
		public bool enabled
		{
			get { return habilitado; }
			set
			{
				if (habilitado == value) return;
				habilitado = value;
				if (this is MonoBehaviour m && m.despierto && gameObject.activeInHierarchy)
					m.Llamar(value ? "OnEnable" : "OnDisable");
			}
		}
		internal virtual void Registrar() { }
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Method)] public class ContextMenu : Attribute { public ContextMenu(string nombre) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type tipo) { } }

	public class MonoBehaviour : Behaviour
	{
		internal bool despierto, iniciado;

		internal override void Registrar() { Motor.Registrar(this); }

		// Scripts start as their class initialises them; public and [SerializeField] fields are
		// copied, pointing into the copied hierarchy where they pointed into the original.
		internal override Component NuevaCopia() { return (Component)Activator.CreateInstance(GetType()); }
		internal override void CopiarDe(Component original, Dictionary<Object, Object> mapa)
		{
			enabled = ((Behaviour)original).enabled;
			for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
						f.SetValue(this, Mapear(f.GetValue(original), mapa));
		}

		internal void Llamar(string metodo, params object[] argumentos)
		{
			MethodInfo m = Motor.Metodo(GetType(), metodo);
			if (m == null) return;
			try { m.Invoke(this, argumentos); }
			catch (TargetInvocationException e) { Motor.Error(e.InnerException); }
		}

		public Coroutine StartCoroutine(System.Collections.IEnumerator rutina)
		{
			var c = new Coroutine { rutina = rutina, dueño = this };
			Motor.rutinas.Add(c);
			c.Avanzar();
			return c;
		}
		public Coroutine StartCoroutine(string metodo)
		{
			MethodInfo m = Motor.Metodo(GetType(), metodo);
			return StartCoroutine((System.Collections.IEnumerator)m.Invoke(this, null));
		}
		public void StopCoroutine(Coroutine c) { if (c != null) c.terminada = true; }
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Motor.rutinas) if (c.dueño == this) c.terminada = true;
		}
	}

	public class Coroutine
	{
		internal System.Collections.IEnumerator rutina;
		internal MonoBehaviour dueño;
		internal bool terminada, real;
		internal long cuadro;
		internal double fin;

		internal void Avanzar()
		{
			bool sigue;
			try { sigue = rutina.MoveNext(); }
			catch (Exception e) { Motor.Error(e); sigue = false; }
			if (!sigue) { terminada = true; return; }
			cuadro = Motor.cuadro;
			object espera = rutina.Current;
			real = espera is WaitForSecondsRealtime;
			if (espera is WaitForSeconds w) fin = Time.tiempo + w.segundos;
			else if (espera is WaitForSecondsRealtime r) fin = Time.tiempoReal + r.segundos;
			else fin = 0;
		}

		internal bool Lista()
		{
			if (cuadro >= Motor.cuadro) return false;
			if (fin == 0) return true;
			return (real ? Time.tiempoReal : Time.tiempo) >= fin - 1e-6;
		}
	}

	public class WaitForSeconds
	{
		internal float segundos;
		public WaitForSeconds(float segundos) { this.segundos = segundos; }
	}

	public class WaitForSecondsRealtime
	{
		internal float segundos;
		public WaitForSecondsRealtime(float segundos) { this.segundos = segundos; }
	}
}
