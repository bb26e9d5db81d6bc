using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the host's part: loads the level and runs it, reading one on-screen button and how long
/// to hold it per line ("Right 1.5", "Jump", "wait 3"), or a menu word, and printing the state.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Level.Register();
        Host.Load(Level.Scene);
        string line;
        while (!Host.Quit && (line = Console.ReadLine()) != null)
        {
            // Runs of spaces are dropped, so a blank line gives no words.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            // Without a second word the button is held for 0.1 s. The invariant culture makes
            // "1.5" parse with a dot on every locale.
            float seconds = words.Length > 1 ? float.Parse(words[1], CultureInfo.InvariantCulture) : 0.1f;
            if (!Menu(words[0]))
            {
                GameObject button = GameObject.Find(words[0]);
                // Only objects with a ButtonExtension count as buttons. "wait" just runs time.
                if (words[0] != "wait" && (button == null || button.GetComponent<ButtonExtension>() == null))
                {
                    Console.WriteLine("no such button: " + words[0]);
                    continue;
                }
                if (button != null)
                {
                    Host.Press(button);
                }
                Host.Run(seconds);
                if (button != null)
                {
                    Host.Release(button);
                }
            }
            // Step runs after menu words as well, so the printed state includes their effect.
            Host.Step();
            Console.WriteLine(State());
        }
    }

    static bool Menu(string word)
    {
        Buttons buttons = GameObject.Find("Buttons").GetComponent<Buttons>();
        HelpButton help = GameObject.Find("HelpButton").GetComponent<HelpButton>();
        GameObject tele = GameObject.Find("TeleMenu");
        switch (word)
        {
            case "Pause": buttons.PauseGame(); return true;
            case "Resume": buttons.ResumeGame(); return true;
            case "ClearSave": buttons.ClearSaveData(); return true;
            case "Full": buttons.Full(); return true;
            case "Music": buttons.BGMOn(); return true;
            case "ExitGame": buttons.ExitGame(); return true;
            case "Help": help.Show(); return true;
            case "Hide": help.Hide(); return true;
        }
        // GameObject.Find skips inactive objects, so Tele words only work while the menu is shown.
        // The word must match a public TeleMenu method name exactly.
        if (word.StartsWith("Tele") && tele != null)
        {
            MethodInfo method = typeof(TeleMenu).GetMethod(word);
            if (method != null)
            {
                method.Invoke(tele.GetComponent<TeleMenu>(), null);
                return true;
            }
        }
        return false;
    }

    public static string State()
    {
        // Each hero switch hands this name to the new hero, so it always finds the active one.
        GameObject hero = GameObject.Find("EXUSIAI");
        string text = "no hero";
        if (hero != null)
        {
            // Hero objects carry a single script, so this is the hero controller.
            MonoBehaviour script = hero.GetComponent<MonoBehaviour>();
            Type type = script.GetType();
            // This strips a zero z, so "(3.00, 1.00, 0.00)" prints as "(3.00, 1.00)".
            text = hero.name + " " + type.Name + " at " + hero.transform.position.ToString().Replace(", 0.00)", ")") + " Hp " + type.GetField("Hp").GetValue(script);
            foreach (FieldInfo field in type.GetFields())
            {
                // Empty texts, such as an idle cooldown, are left out.
                if (field.FieldType == typeof(Text) && ((Text)field.GetValue(script)).text != "")
                {
                    text += " " + field.Name + " " + ((Text)field.GetValue(script)).text;
                }
            }
        }
        GameObject record = GameObject.Find("EnemyAmountRecord");
        GameObject music = GameObject.Find("BGM");
        return text + " | enemies " + record.GetComponent<EnemyAmount>().Amount
            + " | SavePoint " + PlayerPrefs.GetInt("SavePoint") + " MaxSavePoint " + PlayerPrefs.GetInt("MaxSavePoint")
            + " | music " + music.GetComponent<BGMControll>().BGMNumber;
    }
}
