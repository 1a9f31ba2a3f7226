namespace Visu1
{
    public class flanke
    {
        // Zustand des Eingangs beim letzten Aufruf, vor dem ersten Aufruf false
        bool eingangAlt = false;

        /*
         * Positive Flanke: liefert nur dann true, wenn der Eingang von false auf true wechselt.
         * Der Eingang wird für den nächsten Aufruf gemerkt.
         */
        public bool flankepos(bool eingang)
        {
            bool steigend = eingang && !eingangAlt;
            eingangAlt = eingang;
            return steigend;
        }
    }
}
