using Microsoft.Xna.Framework;

namespace NorvoTra.System
{
    /// <summary>
    /// Holds two nubers.
    /// The current time is updated along a timeline until it reaches the maximum.  When it reaches the max time
    /// it can be triggered.  Useful for handling repeating events at certain intervals.
    /// </summary>
    public class TimePair
    {
        private int current;
        private int max;
        private bool active = true;
   
        /// <summary>
        /// Flag to tell whether it is activated or not
        /// </summary>
        public bool Active
        {
            get { return active; }
            set { active = value; }
        }

        /// <summary>
        /// Get or set the current time.
        /// </summary>
        public int CurrentTime
        {
            get { return current; }
            set { current = value; }
        }

        /// <summary>
        /// Get or set the max time.
        /// </summary>
        public int MaxTime
        {
            get { return max; }
            set { max = value; }
        }
        /// <summary>
        /// Constructor for the class.
        /// It intializes the current and max values.
        /// </summary>
        /// <param name="max">The maximum value.</param>
        /// <param name="current">The current value.</param>
        public TimePair(int max, int current)
        {
            this.current = current;
            this.max = max;
        }

        /// <summary>
        /// Constructor for the class.
        /// It initializes the current value to zero and sets the max value to the specified value.
        /// </summary>
        /// <param name="max">Maximum value.</param>
        public TimePair(int max)
        {
            this.current = 0;
            this.max = max;
        }

        /// <summary>
        /// Updates the object.  Timepair is updated every frame by the updating its current value.
        /// </summary>
        /// <param name="time">The gametime object.</param>
        public void Update(GameTime time)
        {
            if (!active) return;
            current += (int)time.ElapsedGameTime.TotalMilliseconds;
        }

        /// <summary>
        /// Updates the object.  Timepair is updated every frame by the updating its current value.
        /// </summary>
        /// <param name="time">The time in milliseconds since last update.</param>
        public void Update(int time)
        {
            if (!active) return;
            current += time;

        }

        /// <summary>
        /// Check to see if timepair current value has reached the maximum.
        /// </summary>
        /// <param name="reset">A flag to reset the current time to zero if the object has been triggered.</param>
        /// <returns>True if the current value has reached the maximum value.</returns>
        public bool IsTriggered(bool reset = true)
        {
            if (max == 0)
            {
                return false;
            }


            if (current >= max)
            {
                if (reset) current = 0;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets the current time to zero.
        /// </summary>
        public void Reset()
        {
            current = 0;
        }

    }
}
