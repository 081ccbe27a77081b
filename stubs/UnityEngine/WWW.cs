// Stand-in for Unity's engine: WWW, a real HTTP GET (HttpClient); done at the earliest a frame after it starts.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient s_Http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<HttpResponseMessage> m_Task;
        readonly int m_Frame;
        bool m_Done;
        string m_Text = "", m_Error;
        byte[] m_Bytes = new byte[0];

        public WWW(string url)
        {
            this.url = url;
            m_Frame = Time.frameCount;
            try { m_Task = s_Http.GetAsync(url); }
            catch (Exception e) { m_Task = System.Threading.Tasks.Task.FromException<HttpResponseMessage>(e); }
        }

        public string url { get; }
        public override bool keepWaiting { get { return !isDone; } }
        public bool isDone
        {
            get
            {
                if (!m_Done && m_Task.IsCompleted && Time.frameCount > m_Frame) Finish();
                return m_Done;
            }
        }
        public string text { get { return isDone ? m_Text : ""; } }
        public byte[] bytes { get { return isDone ? m_Bytes : new byte[0]; } }
        public string error { get { return isDone ? m_Error : null; } }

        void Finish()
        {
            m_Done = true;
            try
            {
                var r = m_Task.Result;
                m_Bytes = r.Content.ReadAsByteArrayAsync().Result;
                m_Text = System.Text.Encoding.UTF8.GetString(m_Bytes);
                if (!r.IsSuccessStatusCode) m_Error = (int)r.StatusCode + " " + r.ReasonPhrase;
            }
            catch (Exception e)
            {
                m_Error = (e.GetBaseException().Message is string m && m.Length > 0) ? m : "Cannot connect to destination host";
            }
        }

        /// <summary>
        /// Does nothing here; Unity's Dispose aborts a request still running.
        /// </summary>
        public void Dispose() { }
    }
}
