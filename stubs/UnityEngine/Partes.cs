// Stand-in for the Unity engine (not the engine itself): audio that plays for its clip's length
// without output, animator flags, particle lifetimes, physics bodies and sphere colliders,
// renderers, the UI parts and the event system's selection.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string nombre, float largo) { name = nombre; length = largo; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		float vol = 1f;
		bool sonando, pausado;
		double inicio, posicion;

		// The host prints what starts playing.
		public static Action<AudioClip> AlSonar;

		public float volume { get { return vol; } set { vol = Mathf.Clamp(value, 0f, 1f); } }

		public bool isPlaying
		{
			get
			{
				if (!sonando || pausado || clip == null || !enabled) return false;
				double t = Time.tiempoReal - inicio;
				return t >= 0 && (loop || t < clip.length);
			}
		}

		public void Play()
		{
			if (!enabled) return;
			if (sonando && pausado) inicio = Time.tiempoReal - posicion;
			else inicio = Time.tiempoReal;
			sonando = true; pausado = false;
			if (clip != null) AlSonar?.Invoke(clip);
		}
		public void PlayDelayed(float segundos)
		{
			if (!enabled) return;
			inicio = Time.tiempoReal + segundos;
			sonando = true; pausado = false;
			if (clip != null) AlSonar?.Invoke(clip);
		}
		public void Stop() { sonando = false; pausado = false; }
		public void Pause()
		{
			if (!isPlaying) return;
			posicion = Time.tiempoReal - inicio;
			pausado = true;
		}
		internal override Component NuevaCopia()
		{
			var c = (AudioSource)base.NuevaCopia();
			c.sonando = false; c.pausado = false;
			return c;
		}
		internal override void AlDesactivar() { Stop(); }
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> banderas = new Dictionary<string, bool>();
		public void SetBool(string nombre, bool valor) { banderas[nombre] = valor; }
		public bool GetBool(string nombre) { return banderas.TryGetValue(nombre, out bool v) && v; }
		internal override Component NuevaCopia()
		{
			var c = (Animator)base.NuevaCopia();
			c.banderas = new Dictionary<string, bool>(banderas);
			return c;
		}
	}

	// Alive until its duration has passed since it last played; plays when activated.
	public class ParticleSystem : Component
	{
		public float duration = 1f;
		float emision = 10f;
		bool jugando;
		double inicio;

		public struct EmissionModule
		{
			internal ParticleSystem sistema;
			public float rateOverTime { get { return sistema.emision; } set { sistema.emision = value; } }
		}
		public EmissionModule emission { get { return new EmissionModule { sistema = this }; } }

		IEnumerable<ParticleSystem> Hijos(bool conHijos)
		{
			return conHijos ? gameObject.GetComponentsInChildren<ParticleSystem>() : new[] { this };
		}
		public void Play(bool conHijos = true)
		{
			foreach (ParticleSystem p in Hijos(conHijos)) { p.jugando = true; p.inicio = Time.tiempo; }
		}
		public void Stop(bool conHijos = true)
		{
			foreach (ParticleSystem p in Hijos(conHijos)) p.jugando = false;
		}
		// There are no particles to clear: a system is alive by its duration alone.
		public void Clear(bool conHijos = true) { }
		public bool IsAlive(bool conHijos = true)
		{
			foreach (ParticleSystem p in Hijos(conHijos))
				if (p.jugando && Time.tiempo - p.inicio < p.duration) return true;
			return false;
		}
		internal override void AlActivar() { jugando = true; inicio = Time.tiempo; }
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
	}

	public class Sprite : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}
	public class MeshRenderer : Renderer { }

	public class Light : Behaviour { }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
	}

	// A sphere of radius in world units around the object's world position.
	public class Collider : Component
	{
		public bool enabled = true;
		public float radius = 0.5f;

		// The object of the Rigidbody it moves with, or its own.
		internal GameObject Cuerpo()
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject.GetComponent<Rigidbody>() != null) return t.gameObject;
			return gameObject;
		}
	}
	public class SphereCollider : Collider { }
	public class CapsuleCollider : Collider { }
	public class MeshCollider : Collider { }
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> oyentes = new List<UnityAction>();
		public void AddListener(UnityAction accion) { oyentes.Add(accion); }
		public void Invoke() { foreach (UnityAction a in oyentes.ToArray()) a(); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		public bool isOn = true;
	}

	// value is kept within 0..maxValue.
	public class Slider : Selectable
	{
		float valor, maximo = 1f;
		public float maxValue { get { return maximo; } set { maximo = value; valor = Mathf.Clamp(valor, 0f, maximo); } }
		public float value { get { return valor; } set { valor = Mathf.Clamp(value, 0f, maximo); } }
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }

	public interface ISelectHandler
	{
		void OnSelect(BaseEventData datos);
	}

	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current;
		public GameObject firstSelectedGameObject;
		GameObject seleccionado;

		void OnEnable() { current = this; }
		void Start() { if (firstSelectedGameObject != null) SetSelectedGameObject(firstSelectedGameObject); }

		public GameObject currentSelectedGameObject { get { return seleccionado; } }

		// A new selection tells the selected object's ISelectHandler behaviours.
		public void SetSelectedGameObject(GameObject go)
		{
			if (go == seleccionado) return;
			seleccionado = go;
			if (go == null) return;
			foreach (ISelectHandler h in go.GetComponents<ISelectHandler>()) h.OnSelect(new BaseEventData());
		}

		// Submit: presses the selected Button when it can be pressed.
		public void Enviar()
		{
			if (seleccionado == null || !seleccionado.activeInHierarchy) return;
			UI.Button b = seleccionado.GetComponent<UI.Button>();
			if (b != null && b.interactable) b.onClick.Invoke();
		}
	}
}
