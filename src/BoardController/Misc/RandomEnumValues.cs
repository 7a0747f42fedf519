/*
 * Static helpers: one picks a uniformly random value of enum type T with System.Random, where Next
 * excludes its upper bound; the other parses an enum name ignoring case.
 */
using System;

namespace BoardController.Misc
{
    public class RandomEnumValues
    {
        private static Random _R = new Random();

        public static T RandomEnumValue<T>()
        {
            Array values = Enum.GetValues(typeof(T));
            return (T)values.GetValue(_R.Next(0, values.Length));
        }

        public static T ParseEnum<T>(string value)
        {
            return (T)Enum.Parse(typeof(T), value, true);
        }
    }

}
