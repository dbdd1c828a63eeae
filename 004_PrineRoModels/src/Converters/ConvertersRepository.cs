using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using PrineRo.Models.Converters.Abstractions;
using PrineRo.Models.Converters.Library;
using PrineRo.Models.Converters.Library.Signal;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters
{
    /// <summary>
    /// Provide interaction with all signal converters
    /// </summary>
    public class ConvertersRepository
    {
        /// <summary>
        /// Created on first access to Instance and shared by every caller afterwards.
        /// </summary>
        static ConvertersRepository instance;
        private readonly ConcurrentDictionary<RepositoryKey, IConverter> repository;

        private ConvertersRepository()
        {
            repository = new ConcurrentDictionary<RepositoryKey, IConverter>();

            RegisterDefaultConverters();
        }

        /// <summary>
        /// Two threads can both build a repository here. CompareExchange keeps whichever instance
        /// was stored first and both callers return it, so the other copy and its registrations are
        /// dropped.
        /// </summary>
        public static ConvertersRepository Instance
        {
            get
            {
                if (instance != null)
                {
                    return instance;
                }

                var repositoryInstance = new ConvertersRepository();
                Interlocked.CompareExchange(ref instance, repositoryInstance, null);
                return instance;
            }
        }

        /// <summary>
        /// The generic constraints already guarantee that both types derive from LSignal, so no
        /// runtime check is needed here.
        /// </summary>
        public bool Register<TConverter, TType1, TType2>(bool overrideExisted = false)
            where TConverter : BaseConverter<TType1, TType2>, new()
            where TType1 : LSignal
            where TType2 : LSignal
        {
            return Register(new TConverter(), overrideExisted);
        }

        /// <summary>
        /// IConverter's types are known only at run time, so they are checked here. A type that is
        /// not an LSignal throws instead of returning false.
        /// </summary>
        public bool Register<TConverter>(bool overrideExisted = false)
            where TConverter : IConverter, new()
        {
            var signalType = typeof(LSignal);

            var converter = new TConverter();
            if (!signalType.IsAssignableFrom(converter.Type1))
            {
                throw new ArgumentException($"{typeof(TConverter)}'s convertable value ({converter.Type1}) must be inherited from LSignal.");
            }
            if (!signalType.IsAssignableFrom(converter.Type2))
            {
                throw new ArgumentException($"{typeof(TConverter)}'s convertable value ({converter.Type2}) must be inherited from LSignal.");
            }

            return Register(converter, converter.Type1, converter.Type2, overrideExisted: overrideExisted);
        }

        public bool Register<TType1, TType2>(BaseConverter<TType1, TType2> converter, bool overrideExisted = false)
            where TType1 : LSignal
            where TType2 : LSignal
        {
            return Register(converter, GetKey(converter), overrideExisted);
        }

        private bool Register(IConverter converter, Type type1, Type type2, bool overrideExisted)
        {
            return Register(converter, GetKey(type1, type2), overrideExisted);
        }

        /// <summary>
        /// Returns false when the key is taken and overrideExisted is false, or when another thread
        /// changes the key between these calls. Keys ignore direction, so a B-to-A converter
        /// collides with an existing A-to-B one.
        /// </summary>
        private bool Register(IConverter converter, RepositoryKey key, bool overrideExisted)
        {
            if (repository.ContainsKey(key) && overrideExisted)
            {
                if (!repository.TryRemove(key, out var result))
                {
                    return false;
                }
            }

            return repository.TryAdd(key, converter);
        }

        public TType2 Convert<TType1, TType2>(TType1 value, TType2 notConvertedValue = null)
            where TType1 : LSignal
            where TType2 : LSignal
        {
            return Convert(GetKey<TType1, TType2>(), value, notConvertedValue);
        }

        /// <summary>
        /// value must not be null, because its runtime type forms the key.
        /// </summary>
        public TType Convert<TType>(LSignal value, TType notConvertedValue = null)
            where TType : LSignal
        {
            return Convert(GetKey<TType>(value), value, notConvertedValue);
        }

        public LSignal Convert(LSignal value, Type toType, LSignal notConvertedValue = null)
        {
            return Convert(GetKey(value, toType), value, toType, notConvertedValue);
        }

        /// <summary>
        /// Tried in order: a value already of the target type is returned as is, then the
        /// registered converter, then the generic signal-to-target converter. Example: LArea to
        /// LText has no direct pair, so it falls back to the (LText, LSignal) key.
        /// </summary>
        private TType2 Convert<TType1, TType2>(RepositoryKey key, TType1 value, TType2 notConvertedValue = null)
            where TType1 : LSignal
            where TType2 : LSignal
        {
            if (value is TType2)
            {
                return value as TType2;
            }
            else if (repository.TryGetValue(key, out var converter))
            {
                // The key ignores direction, so the converter found may have been registered the
                // other way round. It is asked for TType1 to TType2 explicitly.
                var result = converter.Convert<TType1, TType2>(value, notConvertedValue);
                // A null from the converter counts as failure and yields the caller's fallback
                // value.
                if (result == null)
                {
                    result = notConvertedValue;
                }
                return result;
            }
            else if (!key.Equals(GetKey(typeof(TType2), typeof(LSignal))))
            {
                // Recursing with the signal-to-target key stops the chain after one retry. The
                // retry is skipped only when that key was already the one tried.
                return Convert(GetKey(typeof(TType2), typeof(LSignal)), value as LSignal, notConvertedValue);
            }
            else
            {
                return notConvertedValue;
            }
        }

        private LSignal Convert<TType1>(RepositoryKey key, TType1 value, Type toType, LSignal notConvertedValue = null)
            where TType1 : LSignal
        {
            // Subclasses of toType count as already converted.
            if (toType.IsInstanceOfType(value))
            {
                return value;
            }
            else if (repository.TryGetValue(key, out var converter))
            {
                return converter.Convert<TType1, LSignal>(value, notConvertedValue) ?? notConvertedValue;
            }
            else if (!key.Equals(GetKey(toType, typeof(LSignal))))
            {
                return Convert(GetKey(toType, typeof(LSignal)), value as LSignal, toType, notConvertedValue);
            }
            else
            {
                return notConvertedValue;
            }
        }

        private RepositoryKey GetKey<TType1, TType2>(BaseConverter<TType1, TType2> converter)
            where TType1 : LSignal
            where TType2 : LSignal
        {
            return GetKey<TType1, TType2>();
        }

        private RepositoryKey GetKey<TType1, TType2>()
            where TType1 : LSignal
            where TType2 : LSignal
        {
            return new RepositoryKey<TType1, TType2>();
        }

        /// <summary>
        /// Here the target type comes first, while other overloads put the source first. Unordered
        /// key equality makes both find the same entry.
        /// </summary>
        private RepositoryKey GetKey<TType>(LSignal value)
            where TType : LSignal
        {
            return GetKey(typeof(TType), value.GetType());
        }

        private RepositoryKey GetKey(LSignal value, Type toType)
        {
            return GetKey(value.GetType(), toType);
        }

        private RepositoryKey GetKey(Type type1, Type type2)
        {
            return new RepositoryKey(type1, type2);
        }

        public static bool RegisterConverter<TConverter>(bool overrideExisted = false)
            where TConverter : IConverter, new()
        {
            return Instance.Register<TConverter>(overrideExisted);
        }

        public static bool RegisterConverter<TType1, TType2>(BaseConverter<TType1, TType2> converter, bool overrideExisted = false)
            where TType1 : LSignal
            where TType2 : LSignal
        {
            return Instance.Register(converter, overrideExisted);
        }

        public static TType2 ConvertValue<TType1, TType2>(TType1 value, TType2 notConvertedValue = null)
            where TType1 : LSignal
            where TType2 : LSignal
        {
            return Instance.Convert<TType1, TType2>(value, notConvertedValue);
        }

        public static TType ConvertValue<TType>(LSignal value, TType notConvertedValue = null)
            where TType : LSignal
        {
            return Instance.Convert<TType>(value, notConvertedValue);
        }

        public static LSignal ConvertValue(LSignal value, Type toType, LSignal notConvertedValue = null)
        {
            return Instance.Convert(value, toType, notConvertedValue);
        }

        /// <summary>
        /// Return values are ignored. A later converter whose two types match an earlier one in
        /// either order is silently not registered, so the first one wins.
        /// </summary>
        private void RegisterDefaultConverters()
        {
            Register<AreaToBooleanConverter>();
            Register<AreaToPointConverter>();
            
            Register<DateTimeToBooleanConverter>();

            Register<NumberToAreaConverter>();
            Register<NumberToBooleanConverter>();
            Register<NumberToDateTimeConverter>();
            Register<NumberToListConverter>();
            Register<NumberToPositionConverter>();
            Register<NumberToDictionaryConverter>();
            Register<NumberToTimeConverter>();

            Register<PositionToAreaConverter>();
            Register<PositionToBooleanConverter>();
            
            Register<TextToAreaConverter>();
            Register<TextToBooleanConverter>();
            Register<TextToDateTimeConverter>();
            Register<TextToDateConverter>();
            Register<TextToTimeConverter>();
            Register<TextToListConverter>();
            Register<TextToNumberConverter>();
            Register<TextToPositionConverter>();
            Register<TextToDictionaryConverter>();

            Register<WebInspectorToTextConverter>();
            Register<WebElementToTextConverter>();
            Register<DesktopElementToTextConverter>();

            Register<SignalToAreaConverter>();
            Register<SignalToBooleanConverter>();
            Register<SignalToDateTimeConverter>();
            Register<SignalToDateConverter>();
            Register<SignalToTimeConverter>();
            Register<SignalToDictionaryConverter>();
            Register<SignalToListConverter>();
            Register<SignalToNumberConverter>();
            Register<SignalToPositionConverter>();
            Register<SignalToTextConverter>();

            Register<DateTimeToDateConverter>();
            Register<DateTimeToTimeConverter>();
            
            Register<TextToCSharpCodeConverter>();
        }
    }
}
