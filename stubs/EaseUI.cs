// Stand-in for the EaseUI tween component (EaseTools): moves, turns and scales its transform in and out over
// half a second. In is the place it had at its first call, rotation 0 and scale 1; out is 1000 units lower,
// turned 90 degrees and scale 0. A first In starts from out; a call for the state it is in or going to
// changes nothing.
using UnityEngine;

namespace EaseTools
{
    public class EaseUI : MonoBehaviour
    {
        public float duration = 0.5f;
        Vector3 home;
        readonly bool[] used = new bool[3];
        readonly float[] at = new float[3], target = new float[3];

        public void MoveIn() => Ease(0, 1);
        public void MoveOut() => Ease(0, 0);
        public void RotateIn() => Ease(1, 1);
        public void RotateOut() => Ease(1, 0);
        public void ScaleIn() => Ease(2, 1);
        public void ScaleOut() => Ease(2, 0);

        void Ease(int channel, float to)
        {
            if (!used[0] && !used[1] && !used[2]) home = transform.localPosition;
            if (!used[channel]) at[channel] = 1 - to;
            used[channel] = true;
            target[channel] = to;
        }

        void Update()
        {
            for (int i = 0; i < 3; i++)
                at[i] += Mathf.Clamp(target[i] - at[i], -Time.deltaTime / duration, Time.deltaTime / duration);
            if (used[0]) transform.localPosition = Vector3.Lerp(home + new Vector3(0, -1000), home, at[0]);
            if (used[1]) transform.rotation = Quaternion.Euler(0, 0, (1 - at[1]) * 90);
            if (used[2]) transform.localScale = new Vector3(at[2], at[2], at[2]);
        }
    }
}
