using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: loads scene "Main", then runs the player loop on typed commands, one a line,
/// turning them into the player's touches and clicks.
/// </summary>
public static class Program
{
    private const string Usage = "commands: wait S | show | click NAME | tap NAME | drag DX DY | pinch in|out | pause | resume | net on|off | quit";

    /// <summary>
    /// Frames of finger movement in a drag or a pinch.
    /// </summary>
    private const int MoveFrames = 10;

    public static void Main(string[] args)
    {
        MainScene.Register();
        SceneManager.LoadScene("Main");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Execute(line))
            {
                return;
            }
        }
    }

    /// <summary>
    /// Runs one console command; false on quit.
    /// </summary>
    public static bool Execute(string line)
    {
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        float x;
        float y;
        switch (words[0])
        {
            case "wait":
                if (words.Length == 2 && TryParse(words[1], out x))
                {
                    Wait(x);
                    return true;
                }
                break;
            case "show":
                if (words.Length == 1)
                {
                    Console.Write(Show());
                    return true;
                }
                break;
            case "click":
                if (words.Length == 2)
                {
                    if (!Click(words[1]))
                    {
                        Console.WriteLine("no active interactable button " + words[1]);
                    }
                    return true;
                }
                break;
            case "tap":
                if (words.Length == 2)
                {
                    if (!Tap(words[1]))
                    {
                        Console.WriteLine("no active object " + words[1]);
                    }
                    return true;
                }
                break;
            case "drag":
                if (words.Length == 3 && TryParse(words[1], out x) && TryParse(words[2], out y))
                {
                    Drag(x, y);
                    return true;
                }
                break;
            case "pinch":
                if (words.Length == 2 && (words[1] == "in" || words[1] == "out"))
                {
                    Pinch(words[1] == "out");
                    return true;
                }
                break;
            case "pause":
                Pause();
                return true;
            case "resume":
                Resume();
                return true;
            case "net":
                if (words.Length == 2 && (words[1] == "on" || words[1] == "off"))
                {
                    Application.internetReachability = words[1] == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                    return true;
                }
                break;
            case "quit":
                PlayerLoop.Send("OnApplicationQuit");
                return false;
        }
        Console.WriteLine(Usage);
        return true;
    }

    /// <summary>
    /// The gold, player level, house level and house name shown, then every active panel on the
    /// canvas with its active Texts and Buttons.
    /// </summary>
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        if (GameManager._DataMgr && UI_MainView.Instance)
        {
            PlayerData data = GameManager._DataMgr._PlayerData;
            sb.AppendFormat("gold ${0}, player level {1}, house level {2}, house \"{3}\"", data.PlayerGolde, data.PlayerLevel, data.HouseLevel, UI_MainView.Instance.HouseNameText.text).AppendLine();
        }
        GameObject canvas = GameObject.Find("Canvas");
        if (canvas == null)
        {
            return sb.ToString();
        }
        for (int i = 0; i < canvas.transform.childCount; i++)
        {
            GameObject panel = canvas.transform.GetChild(i).gameObject;
            if (!panel.activeSelf)
            {
                continue;
            }
            sb.AppendLine(panel.name);
            foreach (Text text in panel.GetComponentsInChildren<Text>())
            {
                sb.AppendFormat("  text {0}: {1}", text.name, text.text).AppendLine();
            }
            foreach (Button button in panel.GetComponentsInChildren<Button>())
            {
                sb.AppendFormat("  button {0}{1}", button.name, button.interactable ? "" : " (not interactable)").AppendLine();
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// Clicks the active, interactable Button named name, as a finger on the UI would.
    /// </summary>
    public static bool Click(string name)
    {
        GameObject canvas = GameObject.Find("Canvas");
        if (canvas == null)
        {
            return false;
        }
        foreach (Button button in canvas.GetComponentsInChildren<Button>())
        {
            if (button.name == name && button.interactable)
            {
                button.onClick.Invoke();
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A one-finger tap at the screen point of the first active object named name (the centre of
    /// its BoxCollider where it has one): Began for one frame, Ended on the next.
    /// </summary>
    public static bool Tap(string name)
    {
        GameObject target = GameObject.Find(name);
        if (target == null)
        {
            return false;
        }
        Vector3 point = target.transform.position;
        BoxCollider box = target.GetComponent<BoxCollider>();
        if (box != null)
        {
            point = target.transform.TransformPoint(box.center);
        }
        Vector2 screen = GameManager._CarmerMgr.MainCamera.WorldToScreenPoint(point);
        Touch touch = new Touch { fingerId = 0, position = screen, deltaTime = Time.deltaTime, phase = TouchPhase.Began };
        Input.SetTouches(touch);
        PlayerLoop.Frame();
        touch.phase = TouchPhase.Ended;
        Input.SetTouches(touch);
        PlayerLoop.Frame();
        return true;
    }

    /// <summary>
    /// A one-finger drag of dx,dy pixels: Began, several Moved frames, Ended. It starts in the
    /// upper part of the screen, above the houses, so that it does not tap one.
    /// </summary>
    public static void Drag(float dx, float dy)
    {
        Vector2 step = new Vector2(dx / MoveFrames, dy / MoveFrames);
        Touch touch = new Touch { fingerId = 0, position = new Vector2(Screen.width / 2f, Screen.height * 0.75f), deltaTime = Time.deltaTime, phase = TouchPhase.Began };
        Input.SetTouches(touch);
        PlayerLoop.Frame();
        for (int i = 0; i < MoveFrames; i++)
        {
            touch.phase = TouchPhase.Moved;
            touch.position += step;
            touch.deltaPosition = step;
            Input.SetTouches(touch);
            PlayerLoop.Frame();
        }
        touch.phase = TouchPhase.Ended;
        touch.deltaPosition = Vector2.zero;
        Input.SetTouches(touch);
        PlayerLoop.Frame();
    }

    /// <summary>
    /// Two fingers either side of the screen's centre moving apart (zoom in) or together (zoom
    /// out) over a few frames.
    /// </summary>
    public static void Pinch(bool apart)
    {
        Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
        float from = apart ? 100 : 300;
        float to = apart ? 300 : 100;
        Touch first = new Touch { fingerId = 0, deltaTime = Time.deltaTime };
        Touch second = new Touch { fingerId = 1, deltaTime = Time.deltaTime };
        for (int i = 0; i <= MoveFrames + 1; i++)
        {
            float half = Mathf.Lerp(from, to, Mathf.Min(i, MoveFrames) / (float)MoveFrames);
            TouchPhase phase = i == 0 ? TouchPhase.Began : (i > MoveFrames ? TouchPhase.Ended : TouchPhase.Moved);
            Vector2 firstPosition = centre - new Vector2(half, 0);
            Vector2 secondPosition = centre + new Vector2(half, 0);
            first.deltaPosition = i == 0 ? Vector2.zero : firstPosition - first.position;
            second.deltaPosition = i == 0 ? Vector2.zero : secondPosition - second.position;
            first.position = firstPosition;
            second.position = secondPosition;
            first.phase = phase;
            second.phase = phase;
            Input.SetTouches(first, second);
            PlayerLoop.Frame();
        }
    }

    /// <summary>
    /// The app goes to the background: it loses focus, then pauses.
    /// </summary>
    public static void Pause()
    {
        PlayerLoop.Send("OnApplicationFocus", false);
        PlayerLoop.Send("OnApplicationPause", true);
    }

    /// <summary>
    /// The app comes back: it unpauses, then gets focus.
    /// </summary>
    public static void Resume()
    {
        PlayerLoop.Send("OnApplicationPause", false);
        PlayerLoop.Send("OnApplicationFocus", true);
    }

    /// <summary>
    /// Runs the game for that much game time.
    /// </summary>
    public static void Wait(float seconds)
    {
        PlayerLoop.Run(seconds);
    }

    private static bool TryParse(string word, out float value)
    {
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }
}
