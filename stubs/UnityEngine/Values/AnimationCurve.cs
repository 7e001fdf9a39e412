// Stand-in for UnityEngine.AnimationCurve: keys of (time, value) joined by straight lines.
using System;

namespace UnityEngine
{
    public class AnimationCurve
    {
        // Key times in rising order, with their values.
        float[] m_Times;
        float[] m_Values;

        // An empty curve, as a field the inspector has not set: it evaluates to 0.
        public AnimationCurve()
        {
            m_Times = new float[0];
            m_Values = new float[0];
        }

        // For the engine stand-in: a curve that gives v everywhere (blank placeholders).
        internal static AnimationCurve Constant(float v)
        {
            return FromKeys((0f, v));
        }

        // For the engine stand-in and tests: a curve through the given (time, value) keys,
        // linear between them and held at the first and last value outside them.
        internal static AnimationCurve FromKeys(params (float time, float value)[] keys)
        {
            var sorted = ((float time, float value)[])keys.Clone();
            Array.Sort(sorted, (p, q) => p.time.CompareTo(q.time));
            var curve = new AnimationCurve();
            curve.m_Times = new float[sorted.Length];
            curve.m_Values = new float[sorted.Length];
            for (int i = 0; i < sorted.Length; i++)
            {
                curve.m_Times[i] = sorted[i].time;
                curve.m_Values[i] = sorted[i].value;
            }
            return curve;
        }

        public float Evaluate(float time)
        {
            int n = m_Times.Length;
            if (n == 0)
                return 0f;
            if (time <= m_Times[0] || float.IsNaN(time))
                return m_Values[0];
            if (time >= m_Times[n - 1])
                return m_Values[n - 1];
            int i = 1;
            while (m_Times[i] < time)
                i++;
            float t0 = m_Times[i - 1], t1 = m_Times[i];
            float span = t1 - t0;
            if (span <= 0f)
                return m_Values[i];
            return m_Values[i - 1] + (m_Values[i] - m_Values[i - 1]) * ((time - t0) / span);
        }
    }
}
