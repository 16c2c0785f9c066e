using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host's input, one command a line (see README); frames run only inside commands.
/// </summary>
public static class Commands
{
    const string Usage = "commands: wait N | hold KEY N | press KEY | down left|right | up left|right | click NAME [N] | gui LABEL | drag NAME DX DY | show | where NAME";
    static StringBuilder said;

    /// <summary>
    /// Prints "> line", runs it, and returns what the command itself printed (the game's logs go
    /// straight to the console).
    /// </summary>
    public static string Run(string line)
    {
        said = new StringBuilder();
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#"))
            return "";
        Console.Out.WriteLine("> " + line);
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var rest = line.Substring(words[0].Length).Trim();
        int n;
        KeyCode key;
        switch (words[0])
        {
            case "wait" when words.Length == 2 && int.TryParse(words[1], out n):
                Frames(n);
                break;
            case "hold" when words.Length == 3 && Enum.TryParse(words[1], true, out key) && int.TryParse(words[2], out n):
                Input.Press(key);
                Frames(n);
                Input.Release(key);
                Frames(1);
                break;
            case "press" when words.Length == 2 && Enum.TryParse(words[1], true, out key):
                Input.Press(key);
                Frames(1);
                Input.Release(key);
                Frames(1);
                break;
            case "down" when words.Length == 2 && (words[1] == "left" || words[1] == "right"):
            case "up" when words.Length == 2 && (words[1] == "left" || words[1] == "right"):
                Pointer(words[0] == "down", words[1] == "left" ? "Left" : "Right");
                break;
            case "click" when words.Length == 2 || words.Length == 3 && int.TryParse(words[2], out n):
                Click(words[1], words.Length == 3 ? int.Parse(words[2]) : 1);
                break;
            case "gui" when rest.Length > 0:
                GUILayout.Click(rest);
                Frames(1);
                break;
            case "drag" when words.Length == 4 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out var dx)
                && float.TryParse(words[3], NumberStyles.Float, CultureInfo.InvariantCulture, out var dy):
                Drag(words[1], new Vector2(dx, dy));
                break;
            case "show" when words.Length == 1:
                Show();
                break;
            case "where" when words.Length == 2:
                Where(words[1]);
                break;
            default:
                Say(Usage);
                break;
        }
        return said.ToString();
    }

    static void Say(string text)
    {
        said.AppendLine(text);
        Console.Out.WriteLine(text);
    }

    static void Frames(int n)
    {
        for (int i = 0; i < n && !Application.IsQuitting; i++)
            PlayerLoop.RunFrame();
    }

    static GameObject Active(string name)
    {
        var go = GameScene.Find(name);
        if (go != null && go.activeInHierarchy)
            return go;
        Say("no active " + name);
        return null;
    }

    static void Pointer(bool down, string name)
    {
        var go = Active(name);
        if (go == null)
            return;
        var data = new PointerEventData(null);
        if (down)
            go.GetComponent<IPointerDownHandler>().OnPointerDown(data);
        else
            go.GetComponent<IPointerUpHandler>().OnPointerUp(data);
        Frames(1);
    }

    /// <summary>
    /// The index-th active button named name (copies made by Instantiate count under their
    /// original's name, so "click LevelItem 2" is the second level of the list).
    /// </summary>
    static void Click(string name, int index)
    {
        var button = GameScene.All().Where(go => go.activeInHierarchy && (go.name == name || go.name == name + "(Clone)"))
            .Select(go => go.GetComponent<Button>()).Where(b => b != null).ElementAtOrDefault(index - 1);
        string called = name + (index > 1 ? " " + index : "");
        if (button == null)
            Say("no active button " + called);
        else if (!button.interactable)
            Say("button " + called + " is not interactable");
        else
        {
            button.onClick.Invoke();
            Frames(1);
        }
    }

    /// <summary>
    /// Begin and end carry no movement; the drag itself moves by delta.
    /// </summary>
    static void Drag(string name, Vector2 delta)
    {
        var go = Active(name);
        if (go == null)
            return;
        if (go.GetComponent<IDragHandler>() == null)
        {
            Say(name + " does not drag");
            return;
        }
        go.GetComponent<IBeginDragHandler>()?.OnBeginDrag(new PointerEventData(null));
        go.GetComponent<IDragHandler>().OnDrag(new PointerEventData(null) { delta = delta });
        go.GetComponent<IEndDragHandler>()?.OnEndDrag(new PointerEventData(null));
        Frames(1);
    }

    static void Show()
    {
        var buttons = new StringBuilder("buttons:");
        foreach (var go in GameScene.All().Where(go => go.activeInHierarchy))
        {
            var text = go.GetComponent<Text>();
            if (text != null)
                Say("  " + go.name + ": " + text.text);
            var button = go.GetComponent<Button>();
            if (button != null || go.GetComponent<IPointerDownHandler>() != null)
                buttons.Append(" " + go.name.Replace("(Clone)", "") + (button == null || button.interactable ? "" : "(locked)"));
        }
        Say(buttons.ToString());
        var entities = (List<EntityBase>)typeof(BattleFieldManager).GetField("entities", BindingFlags.Instance | BindingFlags.NonPublic)
            .GetValue(GameScene.Get<BattleFieldManager>());
        var data = Singleton<GameData>.instance;
        Say(string.Format(CultureInfo.InvariantCulture, "state {0} time {1:F2} reserve {2:F2} coins {3} player x {4:F2} entities {5}",
            data.TimeState, GameScene.Get<BattleFieldManager>().CurrentTime, NotifyCurrentTimeBack.defaultInstance.CurrentTimeBack,
            data.PlayerMoney, GameScene.Get<Player>().transform.position.x, entities.Count));
        Say("field: " + string.Join(", ", entities.Select(e => string.Format(CultureInfo.InvariantCulture, "{0} ({1:F2}, {2:F2})",
            e.name.Replace("(Clone)", ""), e.transform.position.x, e.transform.position.y))));
    }

    static void Where(string name)
    {
        var go = GameScene.Find(name);
        if (go == null)
        {
            Say("no " + name);
            return;
        }
        var t = go.transform;
        var graphic = go.GetComponent<Graphic>();
        Say(name + " active " + go.activeInHierarchy + " position " + t.position + " euler " + t.eulerAngles + " scale " + t.localScale
            + (graphic != null ? " color " + graphic.color : ""));
    }
}
