using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Does the host engine's part: registers the scenes, loads the first one (Config, or the scene named
/// as the first argument) and runs frames on commands read from standard input, one a line.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        Host.Load(args.Length > 0 ? args[0] : "Config");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                if (words.Length > 0) Run(words);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is NullReferenceException)
            {
                Console.WriteLine("? frames N | click X Y | touch X Y | key NAME | show | find NAME | join");
            }
        }
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "frames":
                for (int i = int.Parse(words[1]); i > 0; i--) Host.Frame();
                break;
            case "click":
                Host.Click(Number(words[1]) * Screen.width, Number(words[2]) * Screen.height);
                break;
            case "touch":
                Host.Touch(Number(words[1]) * Screen.width, Number(words[2]) * Screen.height);
                break;
            case "key":
                Host.PressKey(Enum.Parse<KeyCode>(words[1]));
                break;
            case "show":
                Console.WriteLine("scene " + Host.Scene);
                Host.Drawn.ForEach(Console.WriteLine);
                break;
            case "find":
                GameObject go = Host.FindAny(words[1]);
                Console.WriteLine(go == null ? words[1] + " not found" : go.name + (go.activeInHierarchy ? " active" : " inactive")
                    + " position " + go.transform.position + " euler " + go.transform.eulerAngles);
                break;
            case "join":
                GameObject.Find("NetworkManager").GetComponent<NetworkManager>().AddRemotePlayer();
                break;
            default:
                throw new FormatException();
        }
    }
}
