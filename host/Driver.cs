// The host's commands: each turns into the input a player would give (a click, typing, a press of
// an IMGUI button, a drag of a piece), then frames run; show prints the screen.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// Turns one text command into the input a player would give, then advances the game by fixed
/// frames. Execute is the entry point, Frame and Frames move the engine, and Screen builds the text
/// that show prints.
/// </summary>
public class Driver
{
    /// <summary>
    /// Each Frame advances the engine by exactly this step, 1/30 s, however long the step really
    /// takes.
    /// </summary>
    public const float FrameTime = 1f / 30;
    /// <summary>How long a command's input takes, as a player's hand would.</summary>
    public const float CommandTime = 0.3f;
    readonly TextWriter output;
    /// <summary>
    /// When true, Frame sleeps away what is left of each 1/30 s, so play runs at about 30 frames a
    /// second of wall time. When false, frames run back to back.
    /// </summary>
    readonly bool realTime;

    public Driver(TextWriter output, bool realTime)
    {
        this.output = output;
        this.realTime = realTime;
    }

    public void Frame()
    {
        var started = DateTime.UtcNow;
        Engine.Step(FrameTime);
        // If the step took 10 ms, rest is about 23.3 ms. A step slower than a frame gives a
        // negative rest, so there is no sleep and no catching up later.
        var rest = TimeSpan.FromSeconds(FrameTime) - (DateTime.UtcNow - started);
        if (realTime && rest > TimeSpan.Zero) Thread.Sleep(rest);
    }

    public void Frames(float seconds)
    {
        // The frame count is the ceiling of seconds × 30 minus a small tolerance, so float
        // rounding just over a whole count adds no extra frame. For example, 0.3 s gives ceiling(9
        // − 0.001) = 9 frames. Zero or negative seconds run no frames.
        for (int i = 0; i < Math.Ceiling(seconds / FrameTime - 1e-3); i++) Frame();
    }

    /// <summary>Runs one command line; false when it is quit.</summary>
    public bool Execute(string line)
    {
        line = line.Trim();
        int space = line.IndexOf(' ');
        // The command is split at the first space, and the rest is trimmed into arg, which is ""
        // when there is no space. "press OK#2" gives the command "press" and the arg "OK#2".
        string command = space < 0 ? line : line.Substring(0, space), arg = space < 0 ? "" : line.Substring(space + 1).Trim();
        switch (command)
        {
            case "": return true;
            case "quit": return false;
            case "show": output.Write(Screen()); return true;
            case "wait":
                // The invariant culture makes "0.5" parse the same on any machine locale. wait
                // runs only the frames it asks for.
                if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) { output.WriteLine("not a number " + arg); return true; }
                Frames(seconds);
                return true;
            case "click":
                {
                    // Only an object whose name matches exactly is clicked, and it is the first
                    // match among the active objects. The tap is OnMouseDown followed by
                    // OnMouseUp.
                    var target = Engine.ActiveObjects.FirstOrDefault(g => g.name == arg);
                    if (target == null) { output.WriteLine("no active object " + arg); return true; }
                    target.SendMessage("OnMouseDown");
                    target.SendMessage("OnMouseUp");
                    break;
                }
            case "type":
                {
                    var keyboard = TouchScreenKeyboard.current;
                    if (keyboard == null || !keyboard.active) { output.WriteLine("no open keyboard"); return true; }
                    keyboard.text = arg;
                    // One frame runs with the new text while the keyboard is still active, and
                    // only then does the keyboard close.
                    Frame();
                    keyboard.Close();
                    break;
                }
            case "press":
                {
                    // LABEL#N presses the Nth button drawn with that text or style.
                    int hash = arg.LastIndexOf('#');
                    // The '#' split counts only when something comes before the '#' and an integer
                    // follows it. "OK#2" presses the second OK. "C#" fails to parse "" as a
                    // number, so it is pressed as the whole label "C#".
                    if (hash > 0 && int.TryParse(arg.Substring(hash + 1), out int nth)) GUI.Press(arg.Substring(0, hash), nth);
                    else GUI.Press(arg);
                }
                // The press is resolved during this frame, so GUI.pressTaken is read only after
                // it.
                Frame();
                if (!GUI.pressTaken) output.WriteLine("no button " + arg);
                break;
            case "drop":
                {
                    // In multiplayer, a client that is not the master plays Team2. Every other
                    // case, including single player, plays Team1.
                    var team = Config._GameMode == GameMode.Multiplayer && !NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.IsMasterClient ? Team.Team2 : Team.Team1;
                    var shape = team == Team.Team1 ? Game._Game.team1Shape : Game._Game.team2Shape;
                    if (!shape.gameObject.activeInHierarchy) { output.WriteLine("no piece to drag"); return true; }
                    if (!int.TryParse(arg, out int column)) { output.WriteLine("not a number " + arg); return true; }
                    // The column must fall in 0 to _Token.Length − 1, which is 0 to 6 with the
                    // scene's seven slots.
                    if (column < 0 || column >= Game._Game._Token.Length) { output.WriteLine("no column " + arg); return true; }
                    // The drag is sent in the order a hand would make it: press the piece, enter
                    // the chosen slot's trigger collider, release.
                    shape.SendMessage("OnMouseDown");
                    shape.SendMessage("OnTriggerEnter2D", Game._Game._Token[column].GetComponent<Collider2D>());
                    shape.SendMessage("OnMouseUp");
                    break;
                }
            case "key":
                // Enum.TryParse also accepts numbers such as "9999", which give values with no
                // KeyCode name, and IsDefined rejects those. Case is ignored, so "space" works.
                if (!Enum.TryParse(arg, true, out KeyCode key) || !Enum.IsDefined(key)) { output.WriteLine("no key " + arg); return true; }
                Input.PressKey(key);
                break;
            default:
                output.WriteLine("unknown command " + command);
                return true;
        }
        // Each input command is followed by 0.3 s of frames (9 frames), so its effects play out
        // before the next line is read.
        Frames(CommandTime);
        return true;
    }

    /// <summary>
    /// Only one parent level is added. A Text child of "email" shows as "email/Text".
    /// </summary>
    static string Name(GameObject g) => (g.transform.parent != null ? g.transform.parent.name + "/" : "") + g.name;

    /// <summary>The open window, the popup, what IMGUI drew last, the texts, the board and the saved data.</summary>
    public string Screen()
    {
        var s = new StringBuilder();
        s.AppendLine("window: " + GUIManager.guiManager._GUIWindow);
        var popup = UIPopup.Popup;
        if (popup.active) s.AppendLine("popup: " + popup._PopType + " \"" + popup._Message + "\"");
        // Distinct drops repeated labels and keeps the order in which they were first drawn.
        s.AppendLine("gui: " + string.Join(" | ", GUI.drawn.Distinct()));
        // Only TextMesh components with non-empty text are listed. Newlines become " / " so each
        // text stays on one line.
        s.AppendLine("texts: " + string.Join(" | ", Engine.ActiveObjects
            .Select(g => (g, mesh: g.GetComponent<TextMesh>())).Where(x => x.mesh != null && x.mesh.text != "")
            .Select(x => Name(x.g) + ": " + x.mesh.text.Replace("\n", " / "))));
        // Sprites that differ from their object's own (a button's), pieces left out: the board shows them.
        s.AppendLine("sprites: " + string.Join(" | ", Engine.ActiveObjects
            .Select(g => (g, r: g.GetComponent<SpriteRenderer>()))
            .Where(x => x.r != null && x.r.enabled && x.r.sprite != null && x.r.sprite.name != x.g.name && x.g.tag != "Token")
            .Select(x => Name(x.g) + "=" + x.r.sprite.name)));
        // The characters line appears only in the game window, giving each player's animation name
        // and skeleton data asset.
        if (GUIManager.guiManager._GUIWindow == GUIWindow.GameWindow)
            s.AppendLine("characters: " + string.Join(" | ", new[] { Game._Game.player1, Game._Game.player2 }
                .Select(p => p.name + " " + p.GetComponent<SkeletonAnimation>().animationName + " " + p.GetComponent<SkeletonAnimation>().skeletonDataAsset)));
        s.AppendLine("board:");
        // Rows print from 5 down to 0, so row 0 comes last, at the bottom. Columns 0 to 6 go left
        // to right, the matrix is indexed [column, row], and 'N' prints as '.'.
        for (int row = 5; row >= 0; row--)
        {
            s.Append("  ");
            for (int column = 0; column < 7; column++) s.Append(Game.matrix[column, row] == 'N' ? '.' : Game.matrix[column, row]);
            s.AppendLine();
        }
        s.AppendLine("saved: username=" + PlayerPrefs.GetString("username") + " money=" + PlayerPrefs.GetInt("money") + " score=" + PlayerPrefs.GetInt("score"));
        return s.ToString();
    }
}
