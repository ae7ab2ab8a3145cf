/*
 * Drives the game without a player window. The constructor creates the entry object and steps one
 * frame. Run then parses each text command, feeds it to the game as input state and sent messages,
 * steps frames, and returns Screen's text dump of the visible dialogs. Every frame goes through
 * Frame, which advances the player loop by the fixed FrameTime and then calls the optional delay.
 * HasQuit is read by the caller's loop.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Client.UI;
using Client.UI.UICommon;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Plays the Unity player's part: creates the game's entry object, steps frames and turns
    /// each command into the touch and key messages the player would send.
    /// </summary>
    public class HostSession
    {
        /// <summary>
        /// Fixed step of each frame, so game time advances in whole frames whatever the wall clock
        /// does; 1 second of Wait is about 30 frames.
        /// </summary>
        public const float FrameTime = 1f / 30f;

        /// <summary>
        /// Called after every step; when null, frames run back to back, and a sleep of FrameTime
        /// paces them in real time.
        /// </summary>
        private readonly Action m_frameDelay;

        public bool HasQuit { get; private set; }

        public HostSession(Action frameDelay = null)
        {
            m_frameDelay = frameDelay;
            // The quit command sets this flag too, so either way the caller's loop sees the
            // session end.
            Application.quitting += () => HasQuit = true;
            new GameObject("UnityGameEntry").AddComponent<UnityGameEntry>();
            // One frame lets the entry object start before the first command or Screen call.
            Frame();
        }

        /// <summary>
        /// Runs one command line and returns the screen after it, or an error line.
        /// </summary>
        public string Run(string line)
        {
            // Splitting on null separators splits on any whitespace and drops empty tokens, so
            // "tap  A 1 2" gives four arguments.
            string[] args = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (args.Length == 0)
            {
                return Screen();
            }
            switch (args[0])
            {
                case "tap":
                    if (args.Length == 4)
                    {
                        // Coordinates are screen points; a text that is not a number makes
                        // float.Parse throw out of Run.
                        return Tap(args[1], new Vector3(Number(args[2]), Number(args[3]), 0f));
                    }
                    return args.Length == 2 ? Tap(args[1], null) : "usage: tap PATH [X Y]";
                case "drag":
                    return args.Length == 4 ? Drag(args[1], new Vector3(Number(args[2]), Number(args[3]), 0f)) : "usage: drag PATH X Y";
                case "key":
                    KeyCode key;
                    if (args.Length != 2 || !Enum.TryParse(args[1], out key))
                    {
                        return "usage: key NAME (a KeyCode such as Escape)";
                    }
                    // The key is held for one frame and released for the next, so the game sees it
                    // down and then up.
                    Input.SetKey(key, true);
                    Frame();
                    Input.SetKey(key, false);
                    Frame();
                    return Screen();
                case "wait":
                    if (args.Length != 2)
                    {
                        return "usage: wait SECONDS";
                    }
                    Wait(Number(args[1]));
                    return Screen();
                case "quit":
                    HasQuit = true;
                    return "";
                default:
                    return "unknown command: " + args[0] + " (tap, drag, key, wait, quit)";
            }
        }

        public void Frame()
        {
            PlayerLoop.Step(FrameTime);
            if (m_frameDelay != null)
            {
                m_frameDelay();
            }
        }

        public void Wait(float seconds)
        {
            // Frames run until the count of FrameTime steps reaches seconds: 0.05 runs two frames,
            // and zero or a negative value runs none.
            for (float t = 0f; t < seconds; t += FrameTime)
            {
                Frame();
            }
        }

        private string Tap(string path, Vector3? point)
        {
            GameObject go = Visible(path);
            if (go == null)
            {
                return "not visible: " + path;
            }
            // A given point replaces the widget's projected position; the press, release and click
            // all go out before the single frame that follows.
            Input.mousePosition = point ?? Camera.main.WorldToScreenPoint(go.transform.position);
            go.SendMessage("OnPress", true);
            go.SendMessage("OnPress", false);
            go.SendMessage("OnClick");
            Frame();
            return Screen();
        }

        /// <summary>
        /// Presses on the widget, moves the touch to the screen point in a few steps, one frame
        /// each, and lifts it there.
        /// </summary>
        private string Drag(string path, Vector3 target)
        {
            GameObject go = Visible(path);
            if (go == null)
            {
                return "not visible: " + path;
            }
            Vector3 start = Camera.main.WorldToScreenPoint(go.transform.position);
            // The projection's z is depth; clearing it keeps the interpolated points and the drag
            // deltas on the screen plane.
            start.z = 0f;
            Input.mousePosition = start;
            go.SendMessage("OnPress", true);
            Frame();
            const int steps = 4;
            for (int i = 1; i <= steps; i++)
            {
                Vector3 last = Input.mousePosition;
                // Example: from (100,200) to (300,200) the touch moves through x 150, 200, 250,
                // 300, and each OnDrag gets a delta of (50,0); with the press and release frames
                // the drag takes six frames.
                Input.mousePosition = start + (target - start) * ((float)i / steps);
                go.SendMessage("OnDrag", (Vector2)(Input.mousePosition - last));
                Frame();
            }
            go.SendMessage("OnPress", false);
            Frame();
            return Screen();
        }

        private static GameObject Visible(string path)
        {
            GameObject go = GameObject.Find(path);
            // An object inactive through any ancestor counts as not visible, and the command
            // returns an error line instead of acting.
            return go != null && go.activeInHierarchy ? go : null;
        }

        /// <summary>
        /// Each visible dialog, top first, with its visible buttons and the text of its visible
        /// labels.
        /// </summary>
        public static string Screen()
        {
            StringBuilder sb = new StringBuilder();
            // Dialogs are listed in ascending layer order; ToArray copies the collection before it
            // is sorted.
            foreach (IXUIDlg dlg in UIManager.singleton.AllDlg.ToArray().OrderBy(d => d.layer))
            {
                if (!dlg.IsVisible())
                {
                    continue;
                }
                sb.AppendLine(dlg.fileName);
                // Each dialog's widgets are searched under the object named after its fileName.
                Describe(GameObject.Find(dlg.fileName).transform, "", sb);
            }
            return sb.ToString();
        }

        private static void Describe(Transform node, string path, StringBuilder sb)
        {
            for (int i = 0; i < node.childCount; i++)
            {
                Transform child = node.GetChild(i);
                // An inactive child hides its whole subtree, since the recursion stops here.
                if (!child.gameObject.activeSelf)
                {
                    continue;
                }
                // Paths are relative to the dialog root and joined with slashes: child Btn of
                // Panel gives Panel/Btn.
                string childPath = path.Length == 0 ? child.name : path + "/" + child.name;
                if (child.GetComponent<IXUIButton>() != null || child.GetComponent<IXUICheckBox>() != null)
                {
                    // Brackets mark pressable widgets; a node with both a button and a label
                    // prints both lines.
                    sb.AppendLine("  [" + childPath + "]");
                }
                IXUILabel label = child.GetComponent<IXUILabel>();
                if (label != null && label.GetText().Length > 0)
                {
                    sb.AppendLine("  " + childPath + ": " + label.GetText());
                }
                Describe(child, childPath, sb);
            }
        }

        private static float Number(string text)
        {
            // Invariant culture makes the dot the decimal separator whatever the machine's locale.
            return float.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}
