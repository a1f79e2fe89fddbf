/*
 * Static helpers that create a GameObject with one component, at a local 2D position under an
 * optional parent; the scene builders call them through using static. Every helper except Clip
 * starts from Obj. Collider also sets the object's layer, and the layer constants number those
 * layers so that masks such as 1 << enemiesLayer select them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// Helpers that build the scenes' objects; blank placeholders stand for the art and sound.
public static class Build {
	public const int towersLayer = 8, enemiesLayer = 9, obstaclesLayer = 10;

	public static GameObject Obj (string name, GameObject parent = null, float x = 0, float y = 0) {
		var g = new GameObject(name);
		// A null parent leaves the object at the root, so the local position set next is also its
		// world position.
		if (parent) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	public static GameObject Hidden (string name, GameObject parent) {
		GameObject g = Obj(name, parent);
		g.SetActive(false);
		return g;
	}

	public static Text Label (string name, GameObject parent, string text = "") {
		Text t = Obj(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	public static Image Picture (string name, GameObject parent, string sprite = null) {
		Image i = Obj(name, parent).AddComponent<Image>();
		// The sprite carries only the given name, which is what the show command prints for an
		// image.
		if (sprite != null) i.sprite = new Sprite { name = sprite };
		return i;
	}

	public static Button Click (string name, GameObject parent, params Action[] calls) {
		Button b = Obj(name, parent).AddComponent<Button>();
		foreach (Action call in calls) b.onClick.AddListener(call);
		return b;
	}

	public static ParticleSystem Particles (string name, GameObject parent, float duration = 1f) {
		ParticleSystem p = Obj(name, parent).AddComponent<ParticleSystem>();
		p.duration = duration;
		return p;
	}

	// A clip of silence.
	public static AudioClip Clip (string name, float seconds) { return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false); }

	public static CircleCollider2D Collider (GameObject g, int layer, float radius) {
		g.layer = layer;
		CircleCollider2D c = g.AddComponent<CircleCollider2D>();
		c.radius = radius;
		return c;
	}
}
