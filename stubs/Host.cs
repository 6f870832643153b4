// Stand-in for the engine's player loop and input: reads typed commands (click, type, slide, drag,
// trigger, collide, wait, show), runs one frame after each and prints what comes back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Where Debug output and answers go.</summary>
        public static TextWriter Out = Console.Out;

        public static void Run(TextReader input)
        {
            string line;
            while ((line = input.ReadLine()) != null) Do(line);
        }

        /// <summary>Runs one command line, then one frame (wait runs its own frames).</summary>
        public static void Do(string line)
        {
            var a = Split(line);
            if (a.Count == 0) return;
            try
            {
                switch (a[0])
                {
                    case "click": Click(Find(a[1])); break;
                    case "type": Type(Find(a[1]), string.Join(" ", a.Skip(2))); break;
                    case "slide": Visible(Find(a[1])).GetComponent<Slider>().value = float.Parse(a[2]); break;
                    case "drag": Drag(Find(a[1]), a.Skip(2).Select(float.Parse).ToList()); break;
                    case "trigger": Contact("OnTrigger" + char.ToUpper(a[1][0]) + a[1].Substring(1) + "2D", Find(a[2]), Find(a[3]), false); break;
                    case "collide": Contact("OnCollisionEnter2D", Find(a[1]), Find(a[2]), true); break;
                    case "wait":
                        for (int i = (int)Math.Round(float.Parse(a[1]) * 60); i > 1; i--) Engine.RunFrame();
                        break;
                    case "show": Show(a.Count > 1 ? Find(a[1]).transform : null); break;
                    default: Out.WriteLine("unknown command: " + a[0]); return;
                }
            }
            catch (HostException e) { Out.WriteLine(e.Message); }
            catch (Exception e) { Debug.LogException(e); }
            Engine.RunFrame();
        }

        class HostException : Exception { public HostException(string m) : base(m) { } }

        static List<string> Split(string line)
        {
            var r = new List<string>();
            var sb = new StringBuilder();
            bool quoted = false, any = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (c == '"') { quoted = !quoted; any = true; }
                else if (!quoted && c == '#' && !any && sb.Length == 0) break;
                else if (!quoted && char.IsWhiteSpace(c)) { if (any) r.Add(sb.ToString()); sb.Clear(); any = false; }
                else { sb.Append(c); any = true; }
            }
            if (any) r.Add(sb.ToString());
            return r;
        }

        /// <summary>Names separated by '/', each found at any depth below the one before; NAME#N takes the Nth match.</summary>
        public static GameObject Find(string path)
        {
            IEnumerable<Transform> scope = Engine.roots.ToList().Select(r => r.transform);
            Transform found = null;
            bool first = true;
            foreach (var part in path.Split('/'))
            {
                string n = part;
                int index = 1, hash = part.LastIndexOf('#');
                if (hash > 0 && int.TryParse(part.Substring(hash + 1), out index)) n = part.Substring(0, hash); else index = 1;
                var matches = scope.SelectMany(s => first ? s.SelfAndBelow() : s.SelfAndBelow().Skip(1)).Where(t => t.name == n).ToList();
                if (matches.Count < index) throw new HostException("not found: " + path);
                found = matches[index - 1];
                scope = new[] { found };
                first = false;
            }
            return found.gameObject;
        }

        static GameObject Visible(GameObject go)
        {
            if (!go.activeInHierarchy) throw new HostException("hidden: " + go.name);
            return go;
        }

        static IEnumerable<T> Handlers<T>(GameObject go)
        {
            for (var t = go.transform; t != null; t = t.parent)
            {
                var hs = t.gameObject.components.OfType<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToList();
                if (hs.Count > 0) return hs;
            }
            return new T[0];
        }

        /// <summary>
        /// Unity's input module raycasts from the screen, so a graphic drawn on top takes the click
        /// and one with raycastTarget off cannot receive it; here the click goes straight to the
        /// named object and its nearest handlers up the parents.
        /// </summary>
        static void Click(GameObject go)
        {
            Visible(go);
            var e = new PointerEventData { position = go.transform.position };
            foreach (var h in Handlers<IPointerClickHandler>(go)) h.OnPointerClick(e);
        }

        static void Type(GameObject go, string text)
        {
            var field = Visible(go).GetComponent<InputField>() ?? throw new HostException("no input field: " + go.name);
            field.text = string.Empty;
            foreach (char c in text) field.text += c;
            field.onEndEdit.Invoke(field.text);
        }

        /// <summary>
        /// Unity calls OnBeginDrag only after the pointer moves past the drag threshold; here it is
        /// called at once, even when no move points follow the start.
        /// </summary>
        static void Drag(GameObject go, List<float> xy)
        {
            Visible(go);
            var e = new PointerEventData { position = new Vector2(xy[0], xy[1]) };
            foreach (var h in Handlers<IPointerDownHandler>(go)) h.OnPointerDown(e);
            foreach (var h in Handlers<IBeginDragHandler>(go)) h.OnBeginDrag(e);
            for (int i = 2; i + 1 < xy.Count; i += 2)
            {
                var p = new Vector2(xy[i], xy[i + 1]);
                e.delta = p - e.position;
                e.position = p;
                foreach (var h in Handlers<IDragHandler>(go)) h.OnDrag(e);
            }
            e.delta = Vector2.zero;
            foreach (var h in Handlers<IEndDragHandler>(go)) h.OnEndDrag(e);
            foreach (var h in Handlers<IPointerUpHandler>(go)) h.OnPointerUp(e);
        }

        /// <summary>Sends a physics message to both sides, each given the other's collider.</summary>
        static void Contact(string message, GameObject a, GameObject b, bool collision)
        {
            var ca = a.GetComponent<Collider2D>() ?? throw new HostException("no collider: " + a.name);
            var cb = b.GetComponent<Collider2D>() ?? throw new HostException("no collider: " + b.name);
            foreach (var (self, other) in new[] { (a, cb), (b, ca) })
                foreach (var mb in self.components.OfType<MonoBehaviour>().ToList())
                    if (mb.isActiveAndEnabled)
                        mb.Send(message, collision ? new Collision2D { collider = other } : (object)other);
        }

        public static void Show(Transform root)
        {
            foreach (var t in root == null ? Engine.roots.ToList().Select(r => r.transform) : new[] { root })
                Show(t, 0);
        }

        static void Show(Transform t, int depth)
        {
            var sb = new StringBuilder(new string(' ', depth * 2)).Append(t.name);
            var go = t.gameObject;
            if (!go.activeSelf) sb.Append(" [hidden]");
            var rt = (RectTransform)t;
            sb.Append(" pos=").Append(F(rt.anchoredPosition.x)).Append(',').Append(F(rt.anchoredPosition.y));
            if (rt.sizeDelta != Vector2.zero) sb.Append(" size=").Append(F(rt.sizeDelta.x)).Append('x').Append(F(rt.sizeDelta.y));
            if (rt.localEulerAngles.z != 0) sb.Append(" angle=").Append(F(rt.localEulerAngles.z));
            foreach (var c in go.components)
                switch (c)
                {
                    case Text x: sb.Append(" text=\"").Append(x.text).Append('"'); break;
                    case InputField x: sb.Append(" input=\"").Append(x.text).Append('"'); break;
                    case Image x when x.sprite != null: sb.Append(" sprite=").Append(x.sprite.name).Append(x.enabled ? "" : "(off)"); break;
                    case RawImage x when x.texture != null: sb.Append(" texture=").Append(x.texture.name).Append('(').Append(x.texture.width).Append('x').Append(x.texture.height).Append(')'); break;
                    case LineRenderer x:
                        sb.Append(" line=");
                        for (int i = 0; i < x.positionCount; i++) sb.Append(i > 0 ? ";" : "").Append(F(x.GetPosition(i).x)).Append(',').Append(F(x.GetPosition(i).y));
                        break;
                    case Rigidbody2D x: sb.Append(" velocity=").Append(F(x.velocity.x)).Append(',').Append(F(x.velocity.y)).Append(" gravity=").Append(F(x.gravityScale)); break;
                }
            Out.WriteLine(sb.ToString());
            foreach (var c in t.children.ToList()) Show(c, depth + 1);
        }

        static string F(float f) => Math.Round(f, 2).ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}
