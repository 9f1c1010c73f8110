/*
 * Turns one typed line into actions on the running scene and returns the text to print, which is
 * empty when there is nothing to report. The frames command calls Host.Frame with a sixtieth of a
 * second each time. Tap finds a public method by reflection. Fire, hit and touch send the engine
 * messages that a shot or a contact would deliver. Every lookup takes the first active match in
 * scene order, so with several balls, hit and touch act on the first one.
 */
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the host's part from typed commands: frames, button taps, contacts and device events.
/// </summary>
public static class Commands
{
    public const string Help = "show | frames N | tap Class.Method [n] | fire | hit | touch left|right|bottom|dead|player | focus on|off | net on|off | quit";

    /// <summary>
    /// Runs one command and gives what it prints.
    /// </summary>
    public static string Run(string line)
    {
        // Empty entries are dropped, so extra spaces do no harm. A blank line yields no words,
        // FirstOrDefault then gives null, and case null returns an empty string.
        string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        string argument = words.Length > 1 ? words[1] : null;
        int number = 0;
        switch (words.FirstOrDefault())
        {
            case null:
                return string.Empty;
            case "show":
                return Show();
            // A count that is missing or not an integer fails the guard and falls through to the
            // unknown-command reply. Zero or a negative count runs no frames. For example, frames
            // 120 makes 120 calls of 1/60 s, which is two seconds of play.
            case "frames" when int.TryParse(argument, out number):
                for (int i = 0; i < number; i++)
                {
                    Host.Frame(1f / 60f);
                }
                return string.Empty;
            // With two words, given is 0 and number stays 0. A third word must parse as an
            // integer, and then given is 1, as in tap Class.Method 3. Any words after the third
            // are ignored.
            case "tap" when argument != null && (words.Length == 2 || int.TryParse(words[2], out number)):
                return Tap(argument, words.Length == 2 ? 0 : 1, number);
            case "fire":
                var gun = Object.FindObjectOfType<BulletFireControls>();
                if (gun == null)
                {
                    return "no gun\n";
                }
                gun.Fire();
                return string.Empty;
            case "hit":
                Host.StartPass();
                var bullet = Object.FindObjectOfType<BulletDestroyControls>();
                BallHealth target = FirstBall();
                if (bullet == null || target == null)
                {
                    // The bullet is checked first, so when both are missing the reply is no
                    // bullet.
                    return bullet == null ? "no bullet\n" : "no ball\n";
                }
                // Only the bullet's behaviours receive OnTriggerEnter2D, with the ball's collider
                // as the argument; the ball itself gets no message.
                bullet.gameObject.SendMessage("OnTriggerEnter2D", target.GetComponent<Collider2D>());
                return string.Empty;
            case "touch" when words.Length == 2:
                return Touch(argument);
            case "focus" when argument == "on" || argument == "off":
                Host.ApplicationFocus(argument == "on");
                return string.Empty;
            case "net" when argument == "on" || argument == "off":
                Host.SetNetwork(argument == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable);
                return string.Empty;
        }
        // This is also reached when the guard on a known command fails, such as net with a word
        // other than on or off.
        return "unknown command: " + line + " (" + Help + ")\n";
    }

    static string Show()
    {
        // The popup type comes first, then every active Text as name and text, then every active
        // Image with its sprite name or none. Inactive objects are left out because
        // FindObjectsOfType skips them.
        var text = new StringBuilder("popup " + SingletonOneScene<PopupManager>.Instance.PopupCurrentType + "\n");
        foreach (Text label in Object.FindObjectsOfType<Text>())
        {
            text.Append(label.gameObject.name + ": " + label.text + "\n");
        }
        foreach (Image image in Object.FindObjectsOfType<Image>())
        {
            text.Append(image.gameObject.name + " [" + (image.sprite == null ? "none" : image.sprite.name) + "]\n");
        }
        return text.ToString();
    }

    /// <summary>
    /// A button press: the public method on the scene's active component of that class.
    /// </summary>
    static string Tap(string target, int given, int number)
    {
        string[] names = target.Split('.');
        // A target with no dot or with two dots never matches, so component stays null and the
        // reply names the part before the first dot.
        MonoBehaviour component = Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(c => names.Length == 2 && c.GetType().Name == names[0]);
        // GetMethods lists only public methods, inherited and static ones included. The first
        // method with that name is taken if its parameter count is at least given and its required
        // parameters are at most given. With given 0 every parameter must be optional; with given
        // 1, a method M(int n, bool b = false) qualifies.
        MethodInfo method = component?.GetType().GetMethods().FirstOrDefault(m => m.Name == names[1]
            && m.GetParameters().Length >= given && m.GetParameters().Count(p => !p.IsOptional) <= given);
        if (method == null)
        {
            return (component == null ? "no active " : "no such button on ") + names[0] + "\n";
        }
        // The first given parameters receive number as an int and the rest receive their declared
        // defaults, so tap Class.Method 3 on M(int n, bool b = false) calls M(3, false).
        method.Invoke(component, method.GetParameters().Select((p, i) => i < given ? number : p.DefaultValue).ToArray());
        return string.Empty;
    }

    static string Touch(string what)
    {
        Host.StartPass();
        BorderControls borders = SingletonOneScene<BorderControls>.Instance;
        // A name outside the five cases maps to null, and the reply is nothing called followed by
        // that name.
        Collider2D other = what switch
        {
            "left" => borders.L_Border,
            "right" => borders.R_Border,
            "bottom" => borders.B_Border,
            "dead" => borders.Dead_Border,
            "player" => GameObject.FindWithTag("Player").GetComponent<Collider2D>(),
            _ => null
        };
        BallHealth ball = FirstBall();
        if (other == null || ball == null)
        {
            return other == null ? "nothing called " + what + "\n" : "no ball\n";
        }
        // Each side receives OnCollisionEnter2D with a Collision2D naming the other collider, so
        // the ball and the border or player both react as to one contact, the ball first.
        ball.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = other });
        other.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = ball.GetComponent<Collider2D>() });
        return string.Empty;
    }

    /// <summary>
    /// Returns the first active BallHealth in scene order, or null when no ball is active.
    /// </summary>
    static BallHealth FirstBall()
    {
        return Object.FindObjectOfType<BallHealth>();
    }
}
