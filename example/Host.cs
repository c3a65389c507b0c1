// The engine's part for the game's scripts: it loads the scenes that Scenes builds, runs the frames, feeds
// the input and the contacts, and prints what a player would see.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    private const float FrameSeconds = 1f / 60;

    public static void Start()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene("Splash Screen");
        Engine.EndFrame();
    }

    // Runs one command and returns what it prints; a wrong command prints one line saying so.
    public static string Run(string line)
    {
        List<string> words = Split(line);
        try
        {
            return words.Count == 0 ? "" : Execute(words);
        }
        catch (Exception e) when (e is ArgumentOutOfRangeException || e is FormatException)
        {
            return "wrong command: " + line + "\n";
        }
        catch (Exception e)
        {
            return "error: " + e.Message + "\n";
        }
    }

    private static string Execute(List<string> words)
    {
        switch (words[0])
        {
            case "load":
                SceneManager.LoadScene(words[1]);
                Engine.EndFrame();
                Engine.RunFrame(FrameSeconds);
                return "";
            case "wait":
                for (int frames = Math.Max(1, (int)Math.Round(Number(words[1]) * 60)); frames > 0 && !Application.isQuitting; frames--)
                {
                    Engine.RunFrame(FrameSeconds);
                }
                return "";
            case "tap":
                Engine.SetMouse(true, Point(words));
                Engine.RunFrame(FrameSeconds);
                Engine.SetMouse(false, Point(words));
                Engine.RunFrame(FrameSeconds);
                return "";
            case "press":
                Engine.SetMouse(true, Point(words));
                return "";
            case "release":
                Engine.SetMouse(false, Input.mousePosition);
                return "";
            case "touch":
                Engine.SetTouch(true, Point(words));
                return "";
            case "lift":
                Engine.SetTouch(false, Vector2.zero);
                return "";
            case "axis":
                Engine.SetAxis("Horizontal", Number(words[1]));
                return "";
            case "send":
                object argument = words.Count > 3 ? (float.TryParse(words[3], out float number) ? number : (object)words[3]) : null;
                GameObject receiver = Find(words[1]);
                // A UI event only comes from an active object and an enabled button.
                if (!receiver.activeInHierarchy || receiver.GetComponent<Button>()?.enabled == false)
                {
                    throw new ArgumentException(receiver.name + " is inactive or its button is disabled");
                }
                receiver.SendMessage(words[2], argument);
                return "";
            case "slide":
                Find(words[1]).GetComponent<Slider>().value = Number(words[2]);
                return "";
            case "enter":
                return Enter(Find(words[1]), Find(words[2]));
            case "hit":
                return Hit(Find(words[1]), Find(words[2]));
            case "show":
                return Show();
            case "list":
                StringBuilder list = new StringBuilder();
                foreach (GameObject root in Engine.AllObjects.Where(each => each.transform.parent == null))
                {
                    List(root.transform, "", list);
                }
                return list.ToString();
            case "get":
                return Format(Get(Find(words[1]), words[2])) + "\n";
            default:
                return "unknown command: " + words[0] + "\n";
        }
    }

    // Words split on spaces; a name with spaces is written in double quotes.
    private static List<string> Split(string line)
    {
        List<string> words = new List<string>();
        string[] pieces = line.Split('"');
        for (int i = 0; i < pieces.Length; i++)
        {
            if (i % 2 == 1)
            {
                words.Add(pieces[i]);
            }
            else
            {
                words.AddRange(pieces[i].Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
        }
        return words;
    }

    private static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    private static Vector2 Point(List<string> words)
    {
        return new Vector2(Number(words[1]), Number(words[2]));
    }

    // Found by name among all loaded objects, inactive ones too, the first created first.
    private static GameObject Find(string name)
    {
        return Engine.AllObjects.FirstOrDefault(each => each.name == name) ?? throw new ArgumentException("no object named " + name);
    }

    private static Collider2D Touching(GameObject gameObject)
    {
        Collider2D collider = gameObject.GetComponents<Collider2D>().FirstOrDefault(each => each.enabled);
        if (!gameObject.activeInHierarchy || collider == null)
        {
            throw new ArgumentException("no contact: " + gameObject.name + " has no active, enabled collider");
        }
        return collider;
    }

    // A trigger contact: OnTriggerEnter2D then OnTriggerStay2D to each, with the other's collider.
    private static string Enter(GameObject a, GameObject b)
    {
        Collider2D colliderA = Touching(a);
        Collider2D colliderB = Touching(b);
        return Deliver(a, "OnTriggerEnter2D", colliderB) + Deliver(b, "OnTriggerEnter2D", colliderA)
            + Deliver(a, "OnTriggerStay2D", colliderB) + Deliver(b, "OnTriggerStay2D", colliderA);
    }

    // A collision: each gets the other, its own collider, the relative velocity and one contact between them.
    private static string Hit(GameObject a, GameObject b)
    {
        Collider2D colliderA = Touching(a);
        Collider2D colliderB = Touching(b);
        Vector2 relative = Velocity(a) - Velocity(b);
        ContactPoint2D contact = Contact(a.transform.position, colliderA.bounds.extents, b.transform.position, colliderB.bounds.extents);
        ContactPoint2D reverse = new ContactPoint2D { point = contact.point, normal = -contact.normal };
        return Deliver(a, "OnCollisionEnter2D", new Collision2D(b, colliderA, relative, new[] { contact }))
            + Deliver(b, "OnCollisionEnter2D", new Collision2D(a, colliderB, -relative, new[] { reverse }));
    }

    private static Vector2 Velocity(GameObject gameObject)
    {
        Rigidbody2D body = gameObject.GetComponent<Rigidbody2D>();
        return body ? body.velocity : Vector2.zero;
    }

    // The contact as a sees it, from the centres and the colliders' half extents (a box's size times its scale
    // over 2, a circle's radius). The normal, pointing from b toward a, is on the axis where the centres are
    // furthest apart for the two half extents added together; the point is on the face between them, midway
    // along the span where they overlap.
    private static ContactPoint2D Contact(Vector2 a, Vector2 halfA, Vector2 b, Vector2 halfB)
    {
        Vector2 offset = a - b;
        Vector2 reach = halfA + halfB;
        if (Math.Abs(offset.x) / reach.x > Math.Abs(offset.y) / reach.y)
        {
            return new ContactPoint2D { point = new Vector2(Face(a.x, halfA.x, b.x, halfB.x), Overlap(a.y, halfA.y, b.y, halfB.y)), normal = new Vector2(Math.Sign(offset.x), 0) };
        }
        return new ContactPoint2D { point = new Vector2(Overlap(a.x, halfA.x, b.x, halfB.x), Face(a.y, halfA.y, b.y, halfB.y)), normal = new Vector2(0, Math.Sign(offset.y)) };
    }

    // Midway between a's face toward b and b's face toward a, on one axis.
    private static float Face(float a, float halfA, float b, float halfB)
    {
        float side = Math.Sign(a - b);
        return (a - side * halfA + b + side * halfB) / 2;
    }

    // Midway along the span where a and b overlap, on one axis.
    private static float Overlap(float a, float halfA, float b, float halfB)
    {
        return (Math.Max(a - halfA, b - halfB) + Math.Min(a + halfA, b + halfB)) / 2;
    }

    private static string Deliver(GameObject target, string method, object argument)
    {
        try
        {
            target.SendMessage(method, argument, SendMessageOptions.DontRequireReceiver);
            return "";
        }
        catch (Exception e)
        {
            return "error: " + target.name + "." + method + ": " + e.Message + "\n";
        }
    }

    private static string Show()
    {
        StringBuilder screen = new StringBuilder();
        screen.Append("scene: " + SceneManager.GetActiveScene().name + ", time scale: " + Time.timeScale + "\n");
        foreach (GameObject each in Engine.AllObjects.Where(each => each.activeInHierarchy))
        {
            foreach (Text text in each.GetComponents<Text>().Where(text => text.enabled))
            {
                screen.Append(each.name + ": " + text.text.Replace("\n", "\\n") + "\n");
            }
        }
        return screen.ToString();
    }

    private static void List(Transform transform, string indent, StringBuilder list)
    {
        GameObject each = transform.gameObject;
        string components = string.Join(", ", each.GetComponents<Component>().Skip(1).Select(component => component.GetType().Name));
        list.Append(indent + each.name + (each.activeSelf ? " active " : " inactive ") + transform.position + " [" + components + "]\n");
        foreach (Transform child in transform)
        {
            List(child, indent + "  ", list);
        }
    }

    // activeSelf, position, or Component.member, a field or property, private ones too; more .member go deeper.
    private static object Get(GameObject gameObject, string path)
    {
        if (path == "activeSelf")
        {
            return gameObject.activeSelf;
        }
        if (path == "position")
        {
            return gameObject.transform.position;
        }
        string[] names = path.Split('.');
        object value = gameObject.GetComponents<Component>().FirstOrDefault(component => component.GetType().Name == names[0]) ?? throw new ArgumentException(gameObject.name + " has no " + names[0]);
        foreach (string name in names.Skip(1))
        {
            value = Member(value, name);
        }
        return value;
    }

    private static object Member(object target, string name)
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type type = target?.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo field = type.GetField(name, flags);
            if (field != null)
            {
                return field.GetValue(target);
            }
            PropertyInfo property = type.GetProperty(name, flags);
            if (property != null)
            {
                return property.GetValue(target);
            }
        }
        throw new ArgumentException("no member " + name);
    }

    private static string Format(object value)
    {
        if (value == null || (value is UnityEngine.Object obj && !obj))
        {
            return "null";
        }
        if (value is IEnumerable items && !(value is string))
        {
            return "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]";
        }
        return value.ToString();
    }
}
