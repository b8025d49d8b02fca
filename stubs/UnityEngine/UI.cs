// Stand-in for the Unity engine's UI components, UnityEvent and WWW.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Slider : Behaviour
    {
        float current;
        public Events.UnityEvent<float> onValueChanged = new Events.UnityEvent<float>();

        // A new value calls the listeners.
        public float value
        {
            get { return current; }
            set
            {
                float old = current;
                // The range is fixed at 0 to 1, while Unity's Slider clamps to its minValue and
                // maxValue, which can be set.
                current = Mathf.Clamp(value, 0, 1);
                if (current != old)
                    onValueChanged.Invoke(current);
            }
        }
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine
{
    /// <summary>
    /// An HTTP GET, done when made; HttpClient takes the proxy from http_proxy.
    /// </summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public string text { get; private set; } = "";
        public string error { get; private set; }

        public WWW(string url)
        {
            try
            {
                HttpResponseMessage reply = client.GetAsync(url).GetAwaiter().GetResult();
                text = reply.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!reply.IsSuccessStatusCode)
                    error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
            }
            catch (Exception e) when (e is HttpRequestException || e is System.Threading.Tasks.TaskCanceledException)
            {
                error = e.Message;
            }
        }

        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
    }
}
