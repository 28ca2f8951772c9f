using System;
using System.Collections;
using System.ComponentModel;

namespace Garrotro.ProjectMate.ExchangeSync
{
public static class ObjectCopyHelper
{
    // название текущего класса для ведения журнала
    private const string CurrentClassName = "ObjectCopyHelper";

    /// <summary>
    /// Проверяет эквивалентны ли два объекта (null - считается корректным значением объекта).
    /// </summary>
    /// <param name="o1">Первый объект для проверки.</param>
    /// <param name="o2">Второй объект для проверки.</param>
    /// <returns>true если объекты равны, иначе false.</returns>
    private static bool IsEqual(object o1, object o2)
    {
        // Two nulls count as equal, and a null never equals a non-null value.
        if (o1 != null)
        {
            if (o2 == null)
            {
                return false;
            }

            // для массивов используется специальная проверка на равенство
            if (o1.GetType().IsArray && o2.GetType().IsArray)
            {
                // Arrays are compared element by element, because Equals on an array only compares
                // references.
                return ArraysEquals(o1, o2);
            }

            return o1.Equals(o2);
        }

        if (o2 != null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Проверяет два массива на равенство.
    /// </summary>
    /// <param name="a1">Первый массив для проверки.</param>
    /// <param name="a2">Второй массив для проверки.</param>
    /// <returns>true если массивы равны, иначе false.</returns>
    private static bool ArraysEquals(object a1, object a2)
    {
        if (a1 == null && a2 == null)
        {
            return true;
        }

        // Both arguments must be arrays here; the cast to IStructuralEquatable fails for any other
        // type.
        return (a1 != null && a2 != null && ((IStructuralEquatable)a1).Equals(a2, StructuralComparisons.StructuralEqualityComparer));
    }

    /// <summary>
    /// Определяет способ синхронизации.
    /// </summary>
    /// <param name="origValue">Оригинальное значение.</param>
    /// <param name="chg1Value">Значение ресурса 1 для проверки.</param>
    /// <param name="chg2Value">Значение ресурса 2 для проверки.</param>
    /// <returns>Способ синхронизации.</returns>
    private static MergeDirection GetMergeDirection(object origValue, object chg1Value, object chg2Value)
    {
        // определяем в какой из ресурсов требуется внести изменения
        if (!IsEqual(origValue, chg1Value))
        {
            // Only the first version changed, so its value has to be carried over to the second.
            if (IsEqual(origValue, chg2Value))
            {
                return MergeDirection.ToChange2;
            }

            // свойство изменилось в обоих ресурсах
            return MergeDirection.Conflict;
        }

        // свойство не изменилось в первом ресурсе, смотрим, не изменилось ли во втором
        if (IsEqual(origValue, chg2Value))
        {
            // Neither version differs from the original, so nothing is copied.
            return MergeDirection.None;
        }

        // изменения требуется внести в первый ресурс
        return MergeDirection.ToChange1;
    }

    /// <summary>
    /// Проверяет значение на пустой null.
    /// </summary>
    /// <param name="value">Проверяемое значение.</param>
    /// <returns>true, если значение пустое, иначе false.</returns>
    private static bool IsNullOrEmpty(object value)
    {
        if (value == null)
        {
            return true;
        }

        // Strings that are empty or only whitespace count as empty; non-string values are empty
        // only when null.
        if (string.IsNullOrWhiteSpace(value as string))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Копирует свойства одного объекта в другой (тип объекта должен являться потомком ICommonMeetingRequest).
    /// </summary>
    /// <param name="source">Источник копирования.</param>
    /// <param name="destination">Получатель копирования.</param>
    /// <param name="logger">Логгер.</param>
    /// <param name="copyNullProperties">Признак: копировать ли свойства, которые имеют пустое значение (null или string.Empty).</param>
    public static void Copy(ICommonMeetingRequest source, ICommonMeetingRequest destination, IExchangeSyncLogger logger, bool copyNullProperties = true)
    {
        // Attendees are copied again below, so whatever CopyCore put into the destination list is
        // cleared and rebuilt.
        CopyCore(source, destination, logger, copyNullProperties);

        // обработка особого случая: копируем только участников с непустым адресом электронной почты
        destination.Attendies.Clear();
        var isSuccess = true;    // признак, что копирование прошло без ошибок
        foreach (var attendee in source.Attendies)
        {
            // Attendees without an SMTP address are dropped, and one warning is logged for the
            // whole list.
            if (!string.IsNullOrEmpty(attendee.SmtpAddress))
            {
                destination.Attendies.Add(attendee);
            }
            else
            {
                isSuccess = false;
            }
        }
        if (!isSuccess)
        {
            logger.SysWarning(CurrentClassName, "Copy", "Не у всех участников собрания указан адрес электронной почты.");
        }
    }

    /// <summary>
    /// Копирует свойства одного объекта в другой (тип объекта должен являться потомком ICommonContact).
    /// </summary>
    /// <param name="source">Источник копирования.</param>
    /// <param name="destination">Получатель копирования.</param>
    /// <param name="logger">Логгер.</param>
    /// <param name="copyNullProperties">Признак: копировать ли свойства, которые имеют пустое значение (null или string.Empty).</param>
    public static void Copy(ICommonContact source, ICommonContact destination, IExchangeSyncLogger logger, bool copyNullProperties = true)
    {
        CopyCore(source, destination, logger, copyNullProperties);
    }

    /// <summary>
    /// Копирует свойства одного объекта в другой (тип объекта должен являться потомком ICommonAppointment).
    /// </summary>
    /// <param name="source">Источник копирования.</param>
    /// <param name="destination">Получатель копирования.</param>
    /// <param name="logger">Логгер.</param>
    /// <param name="copyNullProperties">Признак: копировать ли свойства, которые имеют пустое значение (null или string.Empty).</param>
    public static void Copy(ICommonAppointment source, ICommonAppointment destination, IExchangeSyncLogger logger, bool copyNullProperties = true)
    {
        CopyCore(source, destination, logger, copyNullProperties);
    }

    /// <summary>
    /// Копирует свойства одного объекта в другой (тип объекта должен являться потомком IItemWithCategories).
    /// </summary>
    /// <param name="source">Источник копирования.</param>
    /// <param name="destination">Получатель копирования.</param>
    /// <param name="logger">Логгер.</param>
    /// <param name="copyNullProperties">Признак: копировать ли свойства, которые имеют пустое значение (null или string.Empty).</param>
    private static void CopyCore<T>(T source, T destination, IExchangeSyncLogger logger, bool copyNullProperties = true) where T : IItemWithCategories
    {
        if (source == null)
        {
            throw new ArgumentNullException("source");
        }

        if (destination == null)
        {
            throw new ArgumentNullException("destination");
        }

        var hasErrors = false;    // признак, что при копировании произошли ошибки

        // копируем тогда, когда объекты различны
        if (ReferenceEquals(source, destination) == false)
        {
            // перебор всех свойств объекта
            var props = TypeDescriptor.GetProperties(typeof(T));
            foreach (PropertyDescriptor propertyDescriptor in props)
            {
                // для ReadOnly ничего не делаем
                if (propertyDescriptor.IsReadOnly)
                {
                    continue;
                }

                // копируем значение свойства
                try
                {
                    // A failing property does not stop the loop; the other properties are still
                    // copied and the exception is thrown once at the end.
                    var sourceValue = propertyDescriptor.GetValue(source);
                    // With copyNullProperties false, empty source values keep the destination's
                    // current value instead of clearing it.
                    if (IsNullOrEmpty(sourceValue) && !copyNullProperties)
                    {
                        continue;
                    }

                    propertyDescriptor.SetValue(destination, sourceValue);
                }
                catch (Exception e)
                {
                    logger.SysError(CurrentClassName, "CopyCore", string.Format("Ошибка при доступе к свойству {0}", propertyDescriptor.Name));
                    logger.SysError(CurrentClassName, "CopyCore", e);
                    hasErrors = true;
                }
            }
        }

        if (hasErrors)
        {
            // The destination may already hold some of the copied values when this is thrown.
            throw new ApplicationException("Произошли ошибка(и) при доступе к свойствам объекта");
        }
    }

    /// <summary>
    /// Объединяет две версии объекта ICommonContact относительно оригинала.
    /// </summary>
    /// <param name="original">Оригинал объекта.</param>
    /// <param name="change1">Первая версия объекта.</param>
    /// <param name="change2">Вторая версия объекта.</param>
    /// <param name="logger">Логгер.</param>
    /// <returns>Результат синхронизации.</returns>
    public static MergeResult Merge(ICommonContact original, ICommonContact change1, ICommonContact change2, IExchangeSyncLogger logger)
    {
        // The flags accumulate over all properties, so one merge can report Change1, Change2 and
        // Conflict together.
        var result = MergeResult.Success;
        var hasErrors = false;    // признак, что при объединении произошли ошибки

        // перебор всех свойств объектов
        var props = TypeDescriptor.GetProperties(typeof(ICommonContact));
        foreach (PropertyDescriptor propertyDescriptor in props)
        {
            try
            {
                // для ReadOnly синхронизировать не требуется
                if (propertyDescriptor.IsReadOnly)
                {
                    continue;
                }

                var origValue = propertyDescriptor.GetValue(original);
                var chg1Value = propertyDescriptor.GetValue(change1);
                var chg2Value = propertyDescriptor.GetValue(change2);

                switch (GetMergeDirection(origValue, chg1Value, chg2Value))
                {
                    // Only the second version changed, so its value is written into the first. For
                    // example, original "A", change1 "A" and change2 "B" leave both versions as
                    // "B".
                    case MergeDirection.ToChange1:
                        result |= MergeResult.Change1;
                        propertyDescriptor.SetValue(change1, chg2Value);
                        break;
                    case MergeDirection.ToChange2:
                        result |= MergeResult.Change2;
                        propertyDescriptor.SetValue(change2, chg1Value);
                        break;
                    // When both versions changed, neither is modified and only the Conflict flag
                    // is set, even if both hold the same new value.
                    case MergeDirection.Conflict:
                        result |= MergeResult.Conflict;
                        break;
                }
            }
            catch (Exception e)
            {
                // The property name is logged at info level and the exception at error level; a
                // failure still causes the exception after the loop.
                logger.SysInfo(CurrentClassName, "Merge", string.Format("Ошибка при доступе к свойству {0}", propertyDescriptor.Name));
                logger.SysError(CurrentClassName, "Merge", e);
                hasErrors = true;
            }
        }

        if (hasErrors)
        {
            // Properties processed before the failure have already been written into change1 or
            // change2.
            throw new ApplicationException("Произошли ошибка(и) при доступе к свойствам объекта");
        }

        return result;
    }
}
}
