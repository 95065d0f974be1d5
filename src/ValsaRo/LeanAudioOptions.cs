/*
 * Holds audio settings, a vibrato array and a frequency rate that defaults to 44100, set through
 * chainable setters that each return the same instance.
 */
using UnityEngine;

namespace ValsaRo {
    public class LeanAudioOptions {
        public Vector3[] vibrato;
        public int frequencyRate = 44100;

        public LeanAudioOptions setFrequency( int frequencyRate ){
            this.frequencyRate = frequencyRate;
            return this;
        }

        public LeanAudioOptions setVibrato( Vector3[] vibrato ){
            this.vibrato = vibrato;
            return this;
        }

    }
}
