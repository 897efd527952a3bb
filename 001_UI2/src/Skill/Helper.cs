/*
 * Static helpers shared by the skills. They pick a projectile component from a static-data type,
 * allow a new object to be set up inline, check toggle results, and parse a two-number string into
 * a ground-plane vector.
 */
using Common.StaticData;
using Common.StaticData.Skill.Projectile;
using Common.Types;
using Projectile;
using System;
using System.Linq;
using UnityEngine;

namespace Skill
{
    public static class Helper
    {
        /// <summary>
        /// Maps a static projectile data type to its runtime component; any other type adds nothing
        /// and returns null.
        /// </summary>
        public static TargetProjectile AddComponentByType(this GameObject go, Type type)
        {
            if (type == typeof(Common.StaticData.Skill.Projectile.Parabolic))
                return go.AddComponent<Projectile.Parabolic>();
            else if (type == typeof(Common.StaticData.Skill.Projectile.Homing))
                return go.AddComponent<Projectile.HomingMissile>();            

            return null;
        }        

        /// <summary>
        /// Runs the action on the object and returns the object, so it can be set up where it is
        /// created.
        /// </summary>
        public static T With<T>(this T obj, Action<T> action)
        {
            action(obj);
            return obj;
        }

        public static bool IsCanActive(ToggleSkillResult type)
        {
            // Select and Instant both count as activatable.
            if (type == ToggleSkillResult.Select || type == ToggleSkillResult.Instant)
                return true;
            return false;
        }

        public static Vector3 StringToVector3(string vector2string)
        {
            // Outer parentheses are stripped only when both are present, e.g. "(1.5, 2)" becomes
            // "1.5, 2".
            if (vector2string.StartsWith("(") && vector2string.EndsWith(")"))
            {
                vector2string = vector2string.Substring(1, vector2string.Length - 2);
            }
            // Splits on comma plus space exactly; float.Parse throws if a part is not a number.
            float[] array = vector2string.Split(new string[] { ", " }, StringSplitOptions.None).Select((Func<string, float>)float.Parse).ToArray();
            // Any count other than two gives the zero vector, e.g. "(1, 2, 3)".
            if (array.Length != 2)
            {
                return Vector3.zero;
            }

            // The two numbers become x and z, with y fixed at 0, so "(1.5, 2)" gives (1.5, 0, 2).
            return new Vector3(array[0], 0, array[1]);
        }


    }
}
