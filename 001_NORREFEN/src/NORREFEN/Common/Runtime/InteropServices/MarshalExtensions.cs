using System;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Security.Permissions;
using System.Text;

namespace NORREFEN.Common.Runtime.InteropServices
{
    /// <summary>
    /// Статичный класс в котором имеются две вспомогательных функции для преобразования объектов в потоки байт и наоборот. Функции также изменяют обратный порядок байтов
    /// </summary>
    public static partial class MarshalExtensions
    {
        /// <summary>
        /// Функция изменяющая пор порядка 16-битного целого неотрицательного числа
        /// </summary>
        /// <param name="src">16-битное целое неотрицательное число</param>
        /// <returns>16-битное целое неотрицательное число с перевернутыми байтами</returns>
        public static ushort InvertEndianness(this ushort src)
        {
            // BitConverter uses the machine's byte order, so reversing the array always swaps the
            // bytes whatever that order is, for example 0x1234 becomes 0x3412.
            var bytes = BitConverter.GetBytes(src);
            Array.Reverse(bytes);
            return BitConverter.ToUInt16(bytes, 0);
        }

        /// <summary>
        /// Функция изменяющая пор порядка 32-битного целочисленного неотрицательного числа
        /// </summary>
        /// <param name="src">32-битное целочисленное неотрицательное число</param>
        /// <returns>32-битное целочисленное неотрицательное число с перевернутыми байтами</returns>
        public static uint InvertEndianness(this uint src)
        {
            var bytes = BitConverter.GetBytes(src);
            Array.Reverse(bytes);
            return BitConverter.ToUInt32(bytes, 0);
        }

        /// <summary>
        /// Функция изменяющая пор порядка 64-битного целочисленного неотрицательного числа
        /// </summary>
        /// <param name="src">64-битное целочисленное неотрицательное число</param>
        /// <returns>64-битное целочисленное неотрицательное число с перевернутыми байтами</returns>
        public static ulong InvertEndianness(this ulong src)
        {
            var bytes = BitConverter.GetBytes(src);
            Array.Reverse(bytes);
            return BitConverter.ToUInt64(bytes, 0);
        }

        /// <summary>
        /// Функция изменяющая пор порядка 16-битного целого числа
        /// </summary>
        /// <param name="src">16-битное целое число</param>
        /// <returns>16-битное целое число с перевернутыми байтами</returns>
        public static short InvertEndianness(this short src)
        {
            var bytes = BitConverter.GetBytes(src);
            Array.Reverse(bytes);
            return BitConverter.ToInt16(bytes, 0);
        }

        /// <summary>
        /// Функция изменяющая пор порядка 32-битного целого числа
        /// </summary>
        /// <param name="src">32-битное целое число</param>
        /// <returns>32-битное целое число с перевернутыми байтами</returns>
        public static int InvertEndianness(this int src)
        {
            var bytes = BitConverter.GetBytes(src);
            Array.Reverse(bytes);
            return BitConverter.ToInt32(bytes, 0);
        }

        /// <summary>
        /// Функция изменяющая пор порядка 64-битного целого числа
        /// </summary>
        /// <param name="src">64-битное целое число</param>
        /// <returns>64-битное целое число с перевернутыми байтами</returns>
        public static long InvertEndianness(this long src)
        {
            var bytes = BitConverter.GetBytes(src);
            Array.Reverse(bytes);
            return BitConverter.ToInt64(bytes, 0);
        }

        /// <summary>
        /// Функция конвертации массива байтов в структурированный класс с изменением обратного порядка байтов (или без изменения если указано)
        /// </summary>
        /// <typeparam name="T">Тип значения к которому будет производиться конвертация</typeparam>
        /// <param name="buffer">Массив байтов для конвертации</param>
        /// <param name="invertEndianness">ПРизнак инверсии обратного порядка байтов</param>
        /// <returns>Экземпляр структуры</returns>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public static T FromBytesTo<T>(this byte[] buffer, bool invertEndianness)
        {
            // 1. Копирование в выделенную память
            var size = Math.Max(buffer.Length, System.Runtime.InteropServices.Marshal.SizeOf(typeof(T)));
            var ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
            System.Runtime.InteropServices.Marshal.Copy(new byte[size], 0, ptr, size);
            // A buffer shorter than Marshal.SizeOf(T) is padded with zero bytes, because
            // PtrToStructure reads that many bytes from ptr whatever the buffer length is.
            System.Runtime.InteropServices.Marshal.Copy(buffer, 0, ptr, buffer.Length);

            // 2. Конвертация из памяти в структуру
            var ret = (T) System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(T));
            // The swap runs after PtrToStructure, so it acts on the field values of the new
            // object, not on the raw buffer; the buffer is left untouched.
            if (invertEndianness)
            {
                ret = ret.InvertAllFieldsEndianess();
            }

            // 3. Освобождаем ресурсы
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
            // ptr is freed only on this path. If PtrToStructure or the swap throws, the allocated
            // memory is not released.
            return ret;
        }

        /// <summary>
        /// Функция конвертации структурированного класса в массив байтов с изменением обратного порядка байтов (или без изменения если указано)
        /// </summary>
        /// <typeparam name="T">Тип значения для конвертации</typeparam>
        /// <param name="instance">Экземпляр значения для конвертации</param>
        /// <param name="invertEndianness">Признак изменения обратного порядка байтов</param>
        /// <param name="unmanangedMemoryAlignment">Размер структуры приведенный к кратности 4, 8, или 16 в байтах</param>
        /// <returns>Массив байтов</returns>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public static byte[] ToBytes<T>(this T instance, bool invertEndianness,
            PackingSize unmanangedMemoryAlignment)
        {
            // 1. Размер структуры
            var iSize = System.Runtime.InteropServices.Marshal.SizeOf(instance);
            // The buffer can be longer than the marshaled size; the bytes past iSize stay zero as
            // padding.
            var aligmentSize = CalculateSizeAccordingAlignment(iSize, unmanangedMemoryAlignment);
            var buf = new byte[aligmentSize];

            // 2. Конвертация структуры в массив байтов
            if (invertEndianness)
            {
                instance = instance.InvertAllFieldsEndianess();
            }
            var ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(iSize);
            // fDeleteOld is false, so the marshaler does not free old unmanaged data at ptr before
            // writing; the memory from AllocHGlobal is not initialized.
            System.Runtime.InteropServices.Marshal.StructureToPtr(instance, ptr, false);
            // Only iSize bytes are copied, so the aligned tail of buf is never written from
            // unmanaged memory.
            System.Runtime.InteropServices.Marshal.Copy(ptr, buf, 0, iSize);

            // 3. Освобождение ресурсов
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);

            // 4. Возврат исходного порядка байтов
            if (invertEndianness)
            {
                // Swaps the fields back so the caller sees the original byte order. For a
                // reference type the instance passed in was changed in place by the first swap, so
                // this second swap is what restores it.
                instance = instance.InvertAllFieldsEndianess();
            }
            return buf;
        }

        /// <summary>
        /// Метод производит копирование всех возможных полей, с идентичными типами и именами, на целевой классов
        /// </summary>
        /// <typeparam name="T">Тип обекта из которого край</typeparam>
        /// <param name="instance">Обект из которого берется информация</param>
        /// <param name="target">Обект в который помещается информация</param>
        public static void CopyAllPossibleFieldsTo<T>(this T instance, Object target)
        {
            // ReSharper disable PossibleNullReferenceException

            // 1. Получаем интроспекцию о полях
            var srcFields = (instance.GetType()).GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            // Only fields declared on the runtime types are listed. Private fields of base classes
            // are not returned by GetFields with these flags.
            var targFields = (target.GetType()).GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

            // 2. Проверяем все поля целевые поля
            foreach (var field in srcFields)
            {
                FieldInfo trgtField = null;
                var basedFlag = false;

                // Поиск соответствующих типов и полей
                for (var i = 0; i < targFields.Length; i++)
                {
                    var candidate = targFields[i];
                    // A match needs the same name under an ordinal, case-sensitive comparison and
                    // exactly the same field type.
                    if (string.Compare(candidate.Name, field.Name, StringComparison.Ordinal) == 0 &&
                        candidate.FieldType == field.FieldType)
                    {
                        trgtField = candidate;
                        break;
                    }

                    // A field with the same name whose type is the base type of the source field
                    // type, or derived from it, is matched as well.
                    if (string.Compare(candidate.Name, field.Name, StringComparison.Ordinal) == 0 &&
                        (candidate.FieldType == field.FieldType.BaseType ||
                        candidate.FieldType.BaseType == field.FieldType))
                    {
                        trgtField = candidate;
                        basedFlag = true;
                        break;
                    }
                }

                // Если поля нет - пропускаем
                if (trgtField == null)
                {
                    continue;
                }

                // Если по классу - то рекурсивный вызов
                if (basedFlag)
                {
                    // For a base or derived type match, the value is not assigned. Its fields are
                    // copied into the object the target field already holds, so both values must
                    // be non-null.
                    field.GetValue(instance).CopyAllPossibleFieldsTo(trgtField.GetValue(target));
                }
                else
                {
                    // Если типы и имена полей идентичные - произодим их присвоение
                    trgtField.SetValue(target, field.GetValue(instance));
                }
            }
            // ReSharper restore PossibleNullReferenceException
        }

        /// <summary>
        /// Фунция округления размера заголовка к кратности 4, 8, 16 байт
        /// </summary>
        /// <param name="size">Размер заголовка для округления</param>
        /// <param name="packingSize">Кратность выравнивания памяти</param>
        /// <returns>Размер выравненный по кратности</returns>
        public static int CalculateSizeAccordingAlignment(this int size, PackingSize packingSize)
        {
            int res;
            // Unspecified and Size1 need no rounding, so the size is returned unchanged.
            if (packingSize == PackingSize.Unspecified || packingSize == PackingSize.Size1)
            {
                return size;
            }

            // Magic numbers
            var multiplier = (int) packingSize;
            // Rounds size up to the next multiple of the packing value, taken as its numeric enum
            // value: size 13 with 8 gives ceil(1.625)=2, so 16; size 16 stays 16; size 0 stays 0.
            res = multiplier * (int) (Math.Ceiling((size / (double) multiplier)));

            // res - Значение после конвертации
            return res;
        }
    }
}
