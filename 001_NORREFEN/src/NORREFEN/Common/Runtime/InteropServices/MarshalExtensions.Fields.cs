using System;
using System.Reflection;
using System.Reflection.Emit;

namespace NORREFEN.Common.Runtime.InteropServices
{
    public static partial class MarshalExtensions
    {
        /// <summary>
        /// Функция изменяющая порядок байтов во всех числовых полях объекта
        /// </summary>
        /// <typeparam name="T">Тип объекта</typeparam>
        /// <param name="instance">Объект, поля которого переворачиваются</param>
        /// <returns>Объект с перевернутыми байтами во всех числовых полях (для класса - тот же экземпляр)</returns>
        public static T InvertAllFieldsEndianess<T>(this T instance)
        {
            // A class is changed in place; a structure is changed in its boxed copy, which is
            // returned.
            object boxed = instance;
            var fields = boxed.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

            foreach (var field in fields)
            {
                var value = field.GetValue(boxed);
                switch (value)
                {
                    case short v: field.SetValue(boxed, v.InvertEndianness()); break;
                    case ushort v: field.SetValue(boxed, v.InvertEndianness()); break;
                    case int v: field.SetValue(boxed, v.InvertEndianness()); break;
                    case uint v: field.SetValue(boxed, v.InvertEndianness()); break;
                    case long v: field.SetValue(boxed, v.InvertEndianness()); break;
                    case ulong v: field.SetValue(boxed, v.InvertEndianness()); break;
                    case float v: field.SetValue(boxed, BitConverter.ToSingle(BitConverter.GetBytes(BitConverter.ToUInt32(BitConverter.GetBytes(v), 0).InvertEndianness()), 0)); break;
                    case double v: field.SetValue(boxed, BitConverter.Int64BitsToDouble(BitConverter.DoubleToInt64Bits(v).InvertEndianness())); break;
                }
            }

            return (T)boxed;
        }

        /// <summary>
        /// Функция конвертации структурированного класса в массив байтов без изменения порядка байтов, с выравниванием размера
        /// </summary>
        /// <typeparam name="T">Тип значения для конвертации</typeparam>
        /// <param name="instance">Экземпляр значения для конвертации</param>
        /// <param name="packingSize">Кратность выравнивания памяти</param>
        /// <returns>Массив байтов</returns>
        public static byte[] ToBytes<T>(this T instance, PackingSize packingSize)
        {
            return instance.ToBytes(false, packingSize);
        }
    }
}
