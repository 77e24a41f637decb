using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's host part: loads Menu, then runs one command a line from standard input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Engine.Load("Menu");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            if (int.TryParse(words[0], out var frames))
            {
                for (var i = 0; i < frames; i++)
                {
                    Engine.Frame(words[1..]);
                }
            }
            else if (words[0] == "mouse" && words.Length == 3)
            {
                Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
            }
            else if (words[0] == "type" && words.Length >= 2 && Engine.Objects.FirstOrDefault(o => o.name == words[1])?.GetComponent<InputField>() is InputField field)
            {
                field.text = string.Join(" ", words[2..]);
            }
            else if (words[0] == "send" && words.Length == 3 && GameObject.Find(words[1]) is GameObject target)
            {
                target.SendMessage(words[2]);
            }
            else if (words[0] == "show")
            {
                Show();
            }
            else
            {
                Console.Error.WriteLine("unknown command or object: " + line);
            }
        }
    }

    // The stand-in for the renderer: one line per active object.
    static void Show()
    {
        Console.WriteLine($"{Engine.Scene} time {Time.time:0.00}");
        foreach (var gameObject in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            var position = gameObject.transform.position;
            var line = $"  {gameObject.name} [{gameObject.tag}] at ({position.x:0.00}, {position.y:0.00}, {position.z:0.00}) heading {Math.Round(gameObject.transform.rotation.eulerAngles.z) % 360}";
            if (gameObject.GetComponent<Rigidbody2D>() is Rigidbody2D body)
            {
                line += $" velocity ({body.velocity.x:0.00}, {body.velocity.y:0.00})";
            }
            if (gameObject.GetComponent<Movement>() is Movement movement)
            {
                line += $" armor {movement.armor} health {movement.health}";
            }
            if (gameObject.GetComponent<Tover>() is Tover tover)
            {
                line += $" reloaded {tover.isReloaded}";
            }
            if (gameObject.GetComponent<SpriteRenderer>() is SpriteRenderer sprite)
            {
                line += $" colour ({sprite.color.r}, {sprite.color.g}, {sprite.color.b})";
            }
            var text = gameObject.GetComponent<Text>()?.text ?? gameObject.GetComponent<InputField>()?.text;
            if (text != null)
            {
                line += $" text \"{text}\"";
            }
            Console.WriteLine(line);
        }
    }
}
