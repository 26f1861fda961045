/*
 * Records game time at construction; IsExpired turns true once time passes start plus duration,
 * e.g. after 12 for a start of 10 and 2 seconds.
 */
using UnityEngine;

namespace NorvaLio
{
    public struct Timer
    {
        private readonly float _startTime;
        private readonly float _timeInSeconds;

        public Timer(float timeInSeconds)
        {
            _startTime = Time.time;
            _timeInSeconds = timeInSeconds;
        }

        public bool IsExpired()
        {
            return Time.time > _startTime + _timeInSeconds;
        }
    }
}
