// The player's `show` command: prints a scene object and everything below it, a line an object and a
// line for each component whose state a user could see.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Show
{
    public static void Print(GameObject g, int depth = 0)
    {
        // Two spaces per level of depth, so a grandchild's line is indented four spaces and its
        // component lines six.
        string pad = new string(' ', 2 * depth);
        Transform t = g.transform;
        // Position is local but rotation is the world rotation's Euler angles; each is left out
        // when its printed text is the zero string, so a tiny value that prints as zeros is hidden
        // too.
        string pos = t.localPosition.ToString(), rot = t.rotation.eulerAngles.ToString();
        // Active here means activeSelf, so a child under an inactive parent still prints as
        // active.
        EngineHost.Print($"{pad}{g.name} [{(g.activeSelf ? "active" : "inactive")}]"
            + (pos == "(0.00, 0.00, 0.00)" ? "" : " pos " + pos) + (rot == "(0.00, 0.00, 0.00)" ? "" : " rot " + rot));
        foreach (Component c in g.GetComponents<Component>().Where(c => !(c is Transform)))
            EngineHost.Print($"{pad}  - {c.GetType().Name}{Describe(c)}");
        // Children are printed depth first, each child's whole subtree before the next child.
        for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i).gameObject, depth + 1);
    }

    static string Describe(Component c)
    {
        // Cases are tried in order, so SpriteRenderer must stay above Renderer and Behaviour near
        // the end, or the wider type would catch them first.
        switch (c)
        {
            case Text x: return $" \"{x.text}\"";
            case Image x: return $" sprite {EngineHost.PathOf(x.sprite) ?? "none"} alpha {x.color.a:F2}";
            case Slider x: return $" value {x.value:F2}";
            case Button x: return x.interactable ? "" : " not interactable";
            case AudioSource x: return $" clip {EngineHost.PathOf(x.clip) ?? "none"} ({x.clip?.name}) {(x.isPlaying ? "playing" : "stopped")} time {x.time:F2} volume {x.volume:F2}{(x.mute ? " muted" : "")}";
            case Animator x: return $" controller {EngineHost.PathOf(x.runtimeAnimatorController) ?? "none"} ({x.runtimeAnimatorController?.name}) speed {x.speed:F2} clock {x.clock:F2}";
            case Light x: return $" intensity {x.intensity:F2}";
            case CanvasGroup x: return $" alpha {x.alpha:F2}";
            case SpriteRenderer x: return $" {(x.enabled ? "on" : "off")} sprite {EngineHost.PathOf(x.sprite) ?? "none"}";
            case Renderer x: return $" {(x.enabled ? "on" : "off")} _MainTex offset {x.material.GetTextureOffset("_MainTex")}";
            case Collider x: return x.enabled ? " on" : " off";
            // One " anim path state" piece per entry; an empty animList prints nothing after the
            // type name.
            case MMD4MecanimModel x: return string.Concat(x.animList.Select(a => $" anim {EngineHost.PathOf(a.animFile) ?? "none"} {a.animatorStateName}"));
            case WebViewObject x: return $" {x.url} {(x.visible ? "visible" : "hidden")}";
            case Behaviour x: return x.enabled ? "" : " disabled";
            default: return "";
        }
    }
}
