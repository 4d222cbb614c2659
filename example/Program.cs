// The start. It plays the host's part, as Unity would: registers the scenes, loads "Title" and
// runs the commands read from standard input, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Play
{
    public static TextWriter output = Console.Out;

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Command(line);
            }
            catch (Exception e)
            {
                output.WriteLine("error: " + e);
            }
        }
    }

    // Begins a new run: every object goes and the title is loaded.
    public static void Start()
    {
        foreach (GameObject o in Host.objects.ToArray()) UnityEngine.Object.DestroyImmediate(o);
        Scenes.Register();
        Application.LoadLevel("Title");
        Host.Frame(0);
    }

    public static void Command(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        string rest = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            case "wait":
                for (int i = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) * 30); i > 0; i--) Host.Frame(1 / 30f);
                break;
            case "click":
                float x;
                GameObject target;
                if (words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x))
                    Press(new Vector3(x, float.Parse(words[2], CultureInfo.InvariantCulture), 0));
                else if ((target = Find(rest)) != null)
                    Press(Camera.main.WorldToScreenPoint(target.transform.position));
                break;
            case "button":
                GUI.Drawn button = GUI.drawn.LastOrDefault(d => d.button && d.text == rest);
                if (button == null)
                    output.WriteLine("no button: " + rest);
                else
                    Press(new Vector3(button.rect.x + button.rect.width / 2, Screen.height - (button.rect.y + button.rect.height / 2), 0));
                break;
            case "hit":
                GameObject other = words.Length > 2 ? Find(words[2]) : Host.objects.LastOrDefault(o => o.activeInHierarchy && o.GetComponent<ArrowSpin>());
                if (other == null && words.Length < 3) output.WriteLine("no object: arrow");
                Hit(Find(words.Length > 1 ? words[1] : ""), other);
                break;
            case "gui":
                foreach (GUI.Drawn d in GUI.drawn)
                    output.WriteLine(d.text + " (" + Number(d.color.r) + ", " + Number(d.color.g) + ", " + Number(d.color.b) + ", " + Number(d.color.a) + ")");
                break;
            case "show":
                foreach (GameObject o in Host.objects.Where(o => o.activeInHierarchy && o.name.StartsWith(rest)))
                {
                    Renderer r = o.renderer;
                    output.WriteLine(o.name + " at " + Vector(o.transform.position) + " angles " + Vector(o.transform.eulerAngles) + " scale " + Vector(o.transform.localScale)
                        + (r ? " material " + r.sharedMaterials[0].name + (r.enabled ? " shown" : " hidden") : ""));
                }
                break;
            default:
                output.WriteLine("unknown command: " + line.Trim());
                break;
        }
    }

    // The newest active object whose name begins with the given one.
    static GameObject Find(string name)
    {
        GameObject found = Host.objects.LastOrDefault(o => o.activeInHierarchy && o.name.StartsWith(name));
        if (found == null) output.WriteLine("no object: " + name);
        return found;
    }

    // The mouse is pressed at a screen point for one frame.
    static void Press(Vector3 point)
    {
        Input.mousePosition = point;
        Input.mouseButtonDown = true;
        Host.Frame(1 / 30f);
    }

    // One object touches another, as physics would report it: a trigger contact when either
    // collider is a trigger, else a collision. Only enabled colliders touch.
    static void Hit(GameObject a, GameObject b)
    {
        if (a == null || b == null) return;
        Collider ca = a.collider, cb = b.collider;
        if (!ca || !cb || !ca.enabled || !cb.enabled)
        {
            output.WriteLine("no contact: " + a.name + " and " + b.name);
            return;
        }
        if (ca.isTrigger || cb.isTrigger)
        {
            b.SendMessage("OnTriggerEnter", ca);
            a.SendMessage("OnTriggerEnter", cb);
        }
        else
        {
            b.SendMessage("OnCollisionEnter", new Collision(a.transform));
            a.SendMessage("OnCollisionEnter", new Collision(b.transform));
        }
        Host.Frame(1 / 30f);
    }

    static string Number(float f) { return ((float)Math.Round(f, 2) + 0f).ToString("0.##", CultureInfo.InvariantCulture); }
    static string Vector(Vector3 v) { return "(" + Number(v.x) + ", " + Number(v.y) + ", " + Number(v.z) + ")"; }
}
