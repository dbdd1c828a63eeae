using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using PrineRo.Common.BusinessEntites;
using PrineRo.Common.Constants;
using PrineRo.Common.Global.Diagnostic;
using PrineRo.Common.Global.Logging;
using PrineRo.Common.Helpers;
using PrineRo.Models.Actions;
using PrineRo.Models.Actions.Results;
using PrineRo.Models.BusinessModels.Execution.Constants;
using PrineRo.Models.BusinessModels.Execution.Result;
using PrineRo.Models.BusinessModels.FlowProperties;
using PrineRo.Models.BusinessModels.FlowProperties.BlockFlowProperties;
using PrineRo.Models.BusinessModels.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Constants;
using PrineRo.Models.Exceptions;
using PrineRo.Models.Extensions;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.AutomationRuns;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.BusinessModels.Abstractions
{
    /// <summary> The base class for all building blocks. </summary>
    public abstract class BuildingBlockBaseBusinessModel : IBuildingBlockBusinessModel
    {
        /// <summary>
        /// Properties are kept in the order they were added. Every lookup below takes the first
        /// match, so an earlier property with the same type or key hides any later one.
        /// </summary>
        private readonly List<IFlowPropertyBusinessModel> flowProperties;

        /// <summary> Initializes a new instance of the <see cref="BuildingBlockBaseBusinessModel"/> class. </summary>
        /// <param name="source">The source of the building block.</param>
        protected BuildingBlockBaseBusinessModel(IBuildingBlockM source)
        {
            this.Id = source.Id;
            this.ParentBlockId = source.ParentBlockId;
            this.Category = source.GetCategory();
            this.LogicalType = source.GetLogicalType();
            this.Title = source.Title;
            // The list starts empty. Properties are attached after construction through
            // AddFlowProperty.
            this.flowProperties = new List<IFlowPropertyBusinessModel>();
        }

        #region Main

        /// <summary> Gets the identifier. </summary>
        /// <value> The identifier. </value>
        public Guid Id { get; }

        /// <summary> Gets the parent block identifier. </summary>
        /// <value> The identifier of the parent block identifier. </value>
        public Guid? ParentBlockId { get; }

        /// <summary> Gets the category. </summary>
        /// <value> The category. </value>
        public BuildingBlockCategoryEnum Category { get; }

        /// <summary> Gets the type of the logical. </summary>
        /// <value> The type of the logical. </value>
        public BuildingBlockLogicalType LogicalType { get; }

        /// <summary> Gets the flow properties. </summary>
        /// <value> The flow properties. </value>
        public IEnumerable<IFlowPropertyBusinessModel> FlowProperties => this.flowProperties;

        /// <summary> Adds the flow property. </summary>
        /// <param name="flowProperty">The flow property.</param>
        public void AddFlowProperty(IFlowPropertyBusinessModel flowProperty)
        {
            // Duplicates are not rejected. A second property with the same key is never returned
            // by the first-match lookups. A null entry is stored, but the OfType lookups skip it.
            this.flowProperties.Add(flowProperty);
        }

        /// <summary> Executes the specified state. </summary>
        /// <param name="state">The state.</param>
        /// <param name="executionType">The build-time component type.</param>
        /// <returns> The result building block execution.</returns>
        public BuildingBlockExecutionResult Execute(AutomationRunItemStateBM state, BlockExecutionType executionType)
        {
            // If the run was cancelled before this block starts, the block returns null and writes
            // no keyframe. Callers must treat a null result as "nothing to continue with".
            if (state.IsCancellationRequested)
            {
                Logger.Debug($"{this.GetType().Name} block execution cancelled.");
                return null;
            }

            Logger.Debug($"{this.GetType().Name} block executing.");

            // This Trace keyframe is written before OnExecuting, so even a block that throws
            // leaves a start marker in the run.
            this.AddKeyframe(state, "Block is executing.", LevelEnum.Trace);

            BuildingBlockExecutionResult executionResult = null;
            try
            {
                // executionResult stays null if OnExecuting throws one of the exceptions that are
                // swallowed below.
                executionResult = this.OnExecuting(state, executionType);
            }
            catch (StopExecutingException exception)
            {
                // The stop reason is recorded as an Error keyframe before rethrowing, so the run
                // report shows why the run ended.
                Logger.Debug(exception, $"{this.GetType().Name} block stopping run.");
                this.AddKeyframe(state, exception.Message, LevelEnum.Error);
                throw;
            }
            catch (OperationCanceledException exception)
            {
                // Cancellation during execution is swallowed. Execution falls through to the
                // "executed" keyframe and returns null. This catch also covers
                // TaskCanceledException, which derives from OperationCanceledException.
                Logger.Debug(exception, $"{this.GetType().Name} block execution cancelled.");
            }
            catch (NotSupportedException exception)
            {
                // Not rethrown: the block is reported as a Warning, returns null, and the run is
                // not stopped by this block.
                Logger.Error(exception, $"Specified method is not supported, please check the Environment settings. Block: {this.GetType().Name}");
                this.AddKeyframe(state, "Specified method is not supported, please check the Environment settings.", level: LevelEnum.Warning);
            }
            catch (Common.Exceptions.UnautorizedWindowAccessException exception)
            {
                // Rethrown like StopExecutingException. The keyframe uses the fixed lack-of-rights
                // message instead of the exception text.
                Logger.Error(exception, $"{ this.GetType().Name} block stopping run.");
                this.AddKeyframe(state, KeyFrameMessages.Desktop.ProcessLackRightsError, LevelEnum.Error);
                throw;
            }
            catch (Exception exception)
            {
                // The log entry names the block type. The keyframe omits the type because
                // AddKeyframe already tags it with this block's Id.
                var message = $"Error during the execution of the building block: {this.GetType().Name}.";
                Logger.Error(exception, message);
                this.AddKeyframe(state, "Error during the execution of the building block.", LevelEnum.Error);
                // Every other exception is rethrown. This includes the plain Exception from
                // GetFlowProperty when a required property is missing.
                throw;
            }

            // This is reached after success, after swallowed cancellation and after
            // NotSupportedException. So "Block is executed" does not by itself mean a result was
            // produced.
            this.AddKeyframe(state, "Block is executed.", LevelEnum.Trace);
            Logger.Debug($"{this.GetType().Name} finished executing.");

            return executionResult;
        }

        /// <summary> Called when the block is executing. </summary>
        /// <param name="state">The state objet of the <see cref="AutomationRunItemStateBM"/> class.</param>
        /// <param name="executionType">The build-time component type.</param>
        /// <returns>The execution result.</returns>
        protected abstract BuildingBlockExecutionResult OnExecuting(AutomationRunItemStateBM state, BlockExecutionType executionType);

        #endregion

        /// <summary> Throws an inner exception,that the properties are invalid. </summary>
        /// <param name="message">The message.</param>
        /// <exception cref="StopExecutingException"></exception>
        protected void ThrowStopExecutingInternal(string message = "")
        {
            // Execute catches this, writes the message as an Error keyframe and rethrows it. With
            // the default argument the keyframe message is empty.
            throw new StopExecutingException(message);
        }

        #region Logging

        /// <summary>
        /// Static property for logging
        /// </summary>        
        protected static readonly ILog Logger = AppLogger.GetForCurrentClass();

        /// <summary> Gets the title. </summary>
        /// <value> The title. </value>
        protected string Title { get; }

        #endregion

        #region Properties

        private IEnumerable<IFlowPropertyBusinessModel> ValueProperties => this.FlowProperties.Where(c => c.PropertyType == FlowPropertyType.Value);

        /// <summary> Gets the flow properties. </summary>
        /// <typeparam name="TProperty">The type of the property.</typeparam>
        /// <returns> The flow properties.</returns>
        protected IEnumerable<TProperty> GetFlowProperties<TProperty>() where TProperty : IFlowPropertyBusinessModel
        {
            // Results follow insertion order. Null entries are excluded by OfType.
            return this.FlowProperties.OfType<TProperty>();
        }

        /// <summary> Gets the flow property. </summary>
        /// <typeparam name="TProperty">The type of the property.</typeparam>
        /// <returns> The flow property.</returns>
        /// <exception cref="System.Exception">Could not locate a FlowProperty of type {typeof(TProperty)}</exception>
        public TProperty GetFlowProperty<TProperty>() where TProperty : class, IFlowPropertyBusinessModel
        {
            // Throws when the block has no property of this type.
            return this.GetFlowProperty<TProperty>(true);
        }

        /// <summary> Gets the flow property. </summary>
        /// <typeparam name="TProperty">The type of the property.</typeparam>
        /// <param name="throwIfNotFound">if set to <c> true </c> [throw if not found].</param>
        /// <returns> The flow property.</returns>
        /// <exception cref="System.Exception">Could not locate a FlowProperty of type {typeof(TProperty)}</exception>
        protected TProperty GetFlowProperty<TProperty>(bool throwIfNotFound) where TProperty : IFlowPropertyBusinessModel
        {
            // The filter accepts everything, so this returns the first property of the type.
            return this.GetFlowProperty<TProperty>(_ => true, throwIfNotFound);
        }

        /// <summary> Gets the flow property. </summary>
        /// <typeparam name="TProperty">The type of the property.</typeparam>
        /// <param name="key">The key.</param>
        /// <param name="throwIfNotFound">if set to <c> true </c> [throw if not found].</param>
        /// <returns> The flow property.</returns>
        /// <exception cref="System.Exception">Could not locate a FlowProperty of type {typeof(TProperty)}</exception>
        protected TProperty GetFlowProperty<TProperty>(Models.FlowProperties.Keys.IFlowPropertyKeys key, bool throwIfNotFound = true)
            where TProperty : IFlowPropertyBusinessModel
        {
            // A key matches only when the key string is equal and the source model is an instance
            // of key.ModelType. Two keys with the same string but different model types therefore
            // do not collide.
            return this.GetFlowProperty<TProperty>(c => c.Key == key.Key && key.ModelType.IsInstanceOfType(c.Source), throwIfNotFound);
        }

        /// <summary> Gets the flow property. </summary>
        /// <typeparam name="TProperty">The type of the property.</typeparam>
        /// <param name="filter">The filter.</param>
        /// <param name="throwIfNotFound">if set to <c> true </c> [throw if not found].</param>
        /// <returns> The flow property.</returns>
        /// <exception cref="System.Exception">Could not locate a FlowProperty of type {typeof(TProperty)}</exception>
        protected TProperty GetFlowProperty<TProperty>(Func<TProperty, bool> filter, bool throwIfNotFound = true)
            where TProperty : IFlowPropertyBusinessModel
        {
            // This is the first match in insertion order.
            var property = this.GetFlowProperties<TProperty>().FirstOrDefault(filter);
            // When throwIfNotFound is false, a missing property yields the default of TProperty,
            // which is null for reference types.
            if (property == null && throwIfNotFound)
            {
                // This is a plain Exception, so Execute logs it, writes an Error keyframe and
                // rethrows it.
                throw new Exception($"Could not locate a FlowProperty of type {typeof(TProperty)}");
            }

            return property;
        }

        /// <summary> Gets the flow property value. </summary>
        /// <typeparam name="TProperty">The type of the property.</typeparam>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="throwIfNotFound">if set to <c> true </c> [throw if not found].</param>
        /// <returns> The flow property value.</returns>
        /// <exception cref="System.Exception">Could not locate a FlowProperty of type {typeof(TProperty)}</exception>
        protected TValue GetFlowPropertyValue<TProperty, TValue>(bool throwIfNotFound = true)
            where TProperty : IFlowPropertyBusinessModel
            where TValue : LSignal
        {
            // The `as` cast yields null when the runtime value is not a TValue. A value of the
            // wrong kind is indistinguishable from a missing one.
            return this.GetFlowPropertyValue<TProperty>(throwIfNotFound) as TValue;
        }

        /// <summary> Gets the flow property value. </summary>
        /// <typeparam name="TProperty">The type of the property.</typeparam>
        /// <param name="throwIfNotFound">if set to <c> true </c> [throw if not found].</param>
        /// <returns> The flow property value.</returns>
        /// <exception cref="System.Exception">Could not locate a FlowProperty of type {typeof(TProperty)}</exception>
        protected LSignal GetFlowPropertyValue<TProperty>(bool throwIfNotFound = true)
            where TProperty : IFlowPropertyBusinessModel
        {
            return this.GetFlowPropertyValue<TProperty>(_ => true, throwIfNotFound);
        }

        /// <summary> Gets the flow property value. </summary>
        /// <typeparam name="TProperty">The type of the property.</typeparam>
        /// <param name="key">The key.</param>
        /// <param name="throwIfNotFound">if set to <c> true </c> [throw if not found].</param>
        /// <returns> The flow property value.</returns>
        /// <exception cref="System.Exception">Could not locate a FlowProperty of type {typeof(TProperty)}</exception>
        protected LSignal GetFlowPropertyValue<TProperty>(Models.FlowProperties.Keys.IFlowPropertyKeys key, bool throwIfNotFound = true)
            where TProperty : IFlowPropertyBusinessModel
        {
            return this.GetFlowPropertyValue<TProperty>(c => c.Key == key.Key && key.ModelType.IsInstanceOfType(c.Source), throwIfNotFound);
        }

        /// <summary> Gets the flow property value. </summary>
        /// <typeparam name="TProperty">The type of the property.</typeparam>
        /// <param name="filter">The filter.</param>
        /// <param name="throwIfNotFound">if set to <c> true </c> [throw if not found].</param>
        /// <returns> The flow property value.</returns>
        /// <exception cref="System.Exception">Could not locate a FlowProperty of type {typeof(TProperty)}</exception>
        protected LSignal GetFlowPropertyValue<TProperty>(Func<TProperty, bool> filter, bool throwIfNotFound = true)
            where TProperty : IFlowPropertyBusinessModel
        {
            // Gives null only when the property is missing and throwIfNotFound is false, or when
            // RuntimeValue was set to null.
            return this.GetFlowProperty(filter, throwIfNotFound)?.RuntimeValue;
        }

        /// <summary> Gets the flow property ltext value. </summary>
        /// <typeparam name="TProperty">The type of the property.</typeparam>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="throwIfNotFound">if set to <c> true </c> [throw if not found].</param>
        /// <returns> The flow property value.</returns>
        protected string GetStringFlowPropertyValue<TProperty>(Models.FlowProperties.Keys.IFlowPropertyKeys key, string defaultValue = "", bool throwIfNotFound = true)
            where TProperty : IFlowPropertyBusinessModel
        {
            // Falls back to defaultValue when the property is missing (non-throwing mode), the
            // value is not text, or the text is null. An empty string is returned as is, not
            // replaced.
            return this.GetFlowPropertyValue<TProperty>(key, throwIfNotFound)?.AsLText?.Value ?? defaultValue;
        }

        /// <summary> Gets the flow property LNumber value. </summary>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="throwIfNotFound">if set to <c> true </c> [throw if not found].</param>
        /// <returns> The flow property value.</returns>
        protected int GetNumberFlowPropertyIntValue(Models.FlowProperties.Keys.IFlowPropertyKeys key, int defaultValue = 0, bool throwIfNotFound = true)
        {
            // Zero counts as unset: 0 returns defaultValue. The cast truncates toward zero, for
            // example 2.9 gives 2 and -2.9 gives -2.
            return this.GetNumberFlowPropertyValue(key, throwIfNotFound) is double value && value != 0 ? (int)value : defaultValue;
        }

        /// <summary> Gets the flow property LNumber value. </summary>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="throwIfNotFound">if set to <c> true </c> [throw if not found].</param>
        /// <returns> The flow property value.</returns>
        protected double GetNumberFlowPropertyDoubleValue(Models.FlowProperties.Keys.IFlowPropertyKeys key, double defaultValue = 0, bool throwIfNotFound = true)
        {
            // Zero counts as unset and returns defaultValue, so an explicit 0 can never be read
            // back. Negative values pass through unchanged.
            return this.GetNumberFlowPropertyValue(key, throwIfNotFound) is double value && value != 0 ? value : defaultValue;
        }

        /// <summary> Gets the flow property LNumber value. </summary>
        /// <param name="flowProperty">The flow property.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="throwIfNotFound">if set to <c> true </c> [throw if not found].</param>
        /// <returns> The flow property value.</returns>
        protected double GetNumberFlowPropertyDoubleValue(NumberFlowPropertyBM flowProperty, double defaultValue = 0, bool throwIfNotFound = true)
        {
            // A null property, a non-number value or 0 all give defaultValue.
            var result = flowProperty?.RuntimeValue?.AsLNumber?.Value;
            return result is double value && value != 0 ? value : defaultValue;
        }

        /// <summary> Returns the numeric value of a number flow property. </summary>
        /// <param name="key">The key.</param>
        /// <param name="throwIfNotFound">if set to <c> true </c> [throw if not found].</param>
        /// <returns> The numeric value.</returns>
        protected double? GetNumberFlowPropertyValue(Models.FlowProperties.Keys.IFlowPropertyKeys key, bool throwIfNotFound = true)
        {
            // Gives null when the property is missing (non-throwing mode) or its value is not a
            // number.
            return this.GetFlowPropertyValue<NumberFlowPropertyBM>(c => c.Key == key.Key && key.ModelType.IsInstanceOfType(c.Source), throwIfNotFound)?.AsLNumber?.Value;
        }

        /// <summary> Returns the Timeout flow property value. </summary>
        /// <value> The Timeout value.</value>
        protected virtual double Timeout
        {
            get
            {
                // Throws if the block has no Timeout property. A missing value or 0 becomes 10.
                // For example, 0 gives 10 and 2.5 gives 2.5.
                var value = this.GetNumberFlowPropertyDoubleValue(Models.FlowProperties.Keys.NumberFlowPropertyKeys.Timeout, 10);
                // Negative timeouts are clamped, so -5 gives 0. Because 0 is read as unset above,
                // 0 can only come from a negative input.
                return value < 0 ? 0 : value;
            }
        }

        #endregion

        #region Delay

        /// <summary> Delays the specified seconds. </summary>
        /// <param name="seconds">The seconds.</param>
        /// <param name="state">The state.</param>
        /// <returns> A Boolean.</returns>
        protected bool Delay(double seconds, AutomationRunItemStateBM state)
        {
            // Uses the run's token, so cancelling the run can end the wait early.
            return this.Delay(seconds, state.Token);
        }

        /// <summary> Delays the specified seconds. </summary>
        /// <param name="seconds">The seconds.</param>
        /// <param name="token">The cancellation token.</param>
        /// <returns> A Boolean.</returns>
        protected bool Delay(double seconds, CancellationToken token = default)
        {
            // Seconds are scaled to milliseconds, for example 1.5 s becomes 1500 ms. Fractional
            // seconds are kept.
            return this.DelayMilliseconds(seconds * 1000, token);
        }

        /// <summary> Delays the milliseconds. </summary>
        /// <param name="milliseconds">The milliseconds.</param>
        /// <param name="state">The state.</param>
        /// <returns> A Boolean.</returns>
        protected bool DelayMilliseconds(double milliseconds, AutomationRunItemStateBM state)
        {
            return this.DelayMilliseconds(milliseconds, state.Token);
        }

        /// <summary> Delays the milliseconds. </summary>
        /// <param name="milliseconds">The milliseconds.</param>
        /// <param name="token">The cancellation token.</param>
        /// <returns> A Boolean.</returns>
        protected bool DelayMilliseconds(double milliseconds, CancellationToken token = default)
        {
            return DelayHelper.DelayMilliseconds(milliseconds, token);
        }

        /// <summary> Delays the specified delay. </summary>
        /// <param name="delay">The delay.</param>
        /// <param name="state">The state.</param>
        /// <returns> A Boolean.</returns>
        protected bool Delay(TimeSpan delay, AutomationRunItemStateBM state)
        {
            return this.Delay(delay, state.Token);
        }

        /// <summary> Delays the specified delay. </summary>
        /// <param name="delay">The delay.</param>
        /// <param name="token">The cancellation token.</param>
        /// <returns> A Boolean.</returns>
        protected bool Delay(TimeSpan delay, CancellationToken token = default)
        {
            return DelayHelper.Delay(delay, token);
        }

        #endregion

        #region No movement

        /// <summary> Tries the wait for no movements.</summary>
        /// <param name="state">The state.</param>
        protected void TryWaitForNoMovements(AutomationRunItemStateBM state)
        {
            // Uses this block's own wait flag and timeout properties.
            this.TryWaitForNoMovements(state, this.WaitNoMovement);
        }

        /// <summary> Tries the wait for no movements.</summary>
        /// <param name="state">The state.</param>
        /// <param name="waitNoMovement">if set to <c> true </c> [wait for no movement].</param>
        protected void TryWaitForNoMovements(AutomationRunItemStateBM state, bool waitNoMovement)
        {
            // The timeout comes from NoMovementTimeout, which falls back to 3 when the block has
            // neither timeout setting or the value is 0.
            this.TryWaitForNoMovements(state, waitNoMovement, this.NoMovementTimeout);
        }

        /// <summary> Tries the wait for no movements.</summary>
        /// <param name="state">The state.</param>
        /// <param name="waitNoMovement">if set to <c> true </c> [wait for no movement].</param>
        /// <param name="timeout">The timeout.</param>
        protected void TryWaitForNoMovements(AutomationRunItemStateBM state, bool waitNoMovement, double timeout)
        {
            // When disabled, nothing is logged and no keyframe is written.
            if (!waitNoMovement)
            {
                return;
            }

            Logger.Debug("Start waiting for no movement.");
            // The outcome is reported only through the keyframe below. Nothing is returned or
            // thrown when the wait times out.
            var result = ImageActions.WaitForNoMovement(state, timeout, 30)
               ? $"Waited {timeout} second(s) for no movement."
               : "Timeout waiting for no movement after 30 seconds.";
            // Written at the default Info level for both outcomes.
            this.AddKeyframe(state, result);
            Logger.Debug("Waited for no movement.");
        }

        /// <summary> Gets the wait no movement block.</summary>
        /// <value> The wait no movement block.</value>
        protected BooleanNumberBlockFlowPropertyBM WaitNoMovementBlock =>
            this.GetFlowProperty<BooleanNumberBlockFlowPropertyBM>(Models.FlowProperties.Keys.BooleanNumberBlockFlowPropertyKeys.NoMovement, false);

        /// <summary> Gets a value indicating whether [wait no movement].  </summary>
        /// <value> <c> true </c> if [wait no movement]; otherwise, <c> false </c>.</value>
        protected bool WaitNoMovement => this.WaitNoMovementBlock?.BooleanPropertyValue
            ?? this.GetFlowPropertyValue<BooleanFlowPropertyBM>(Models.FlowProperties.Keys.BooleanFlowPropertyKeys.WaitNoMovement, false)?.AsLBoolean?.Value
            ?? false;

        /// <summary> Gets the no movement timeout. </summary>
        /// <value> The no movement timeout. </value>
        protected virtual double NoMovementTimeout => this.WaitNoMovementBlock?.NumberPropertyValue
             ?? this.GetNumberFlowPropertyDoubleValue(Models.FlowProperties.Keys.NumberFlowPropertyKeys.NoMovementTimeout, 3, false);
        #endregion

        #region Int to String

        /// <summary> Convert a Point to string.</summary>
        /// <param name="point">The point.</param>
        /// <returns> The point.</returns>
        protected static string ToString(Point? point)
        {
            if (point.HasValue)
            {
                // Coordinates are truncated, not rounded, and joined without spaces, for example
                // (10.7, 3.2) gives "10,3".
                return $"{(int)point.Value.X},{(int)point.Value.Y}";
            }

            // A null point gives an empty string, not null.
            return string.Empty;
        }

        /// <summary> 
        /// Convert a DateTime to string.
        /// </summary>
        /// <param name="dateTime">The Date and Time.</param>
        /// <returns> The converted result.</returns>
        protected static string ToString(DateTimeOffset? dateTime)
        {
            if (dateTime.HasValue)
            {
                // The "G" pattern follows the current culture, so the text differs between
                // machines with different regional settings.
                return dateTime?.ToString("G");
            }

            return string.Empty;
        }

        /// <summary> Convert a CustomRectangle to string.</summary>
        /// <param name="rect">The rectangle.</param>
        /// <returns> The converted result.</returns>
        protected static string ToString(CustomRectangle rect)
        {
            if (rect != null)
            {
                // The output is "x,y,width,height" with each part truncated to int, for example
                // 1.9,2,30.5,40 gives "1,2,30,40".
                return $"{(int)rect.X},{(int)rect.Y},{(int)rect.Width},{(int)rect.Height}";
            }

            return string.Empty;
        }

        #endregion

        #region Keyframes

        /// <summary> Add a trace message. </summary>
        /// <param name="state">The state.</param>
        /// <param name="message">Trace message.</param>
        /// <param name="level">The level.</param>
        /// <param name="metaData">Meta data.</param>
        protected void AddKeyframe(AutomationRunItemStateBM state, string message, LevelEnum level = LevelEnum.Info, params IKeyframeMetaData[] metaData)
        {
            // The keyframe carries this block's Id and ParentBlockId so the run report can tie it
            // to the block.
            state.AddKeyframe(level, message, this.Id, this.ParentBlockId, metaData);
        }

        #endregion

        /// <summary> Audit Tracking point. </summary>
        /// <param name="state">The state.</param>
        /// <param name="point">The point.</param>
        /// <param name="message">The message.</param>
        protected void AuditTrackingPoint(AutomationRunItemStateBM state, TrackingPoint point, string message = null)
        {
            state.DiagnosticWorker.AddPoint(point, message);
        }

        /// <summary> Gets the click position.</summary>
        /// <param name="result">The result.</param>
        /// <param name="useCenter">if set to <c> true </c> [use center].</param>
        /// <returns> The click position.</returns>
        protected PositionResult ProcessPositionResult(RangeResult result, bool useCenter = false)
        {
            // A null or not-found result gives an empty PositionResult instead of throwing.
            if (result == null || !result.IsFound)
            {
                return new PositionResult();
            }

            var from = result.From;
            var to = result.To;
            if (useCenter)
            {
                // The centre is the midpoint of From and To, for example From (10,20) and To
                // (30,60) give (20,40). Without useCenter, From is used unchanged.
                var widthChange = to.X - from.X;
                var heightChange = to.Y - from.Y;
                from = new Point(from.X + (widthChange / 2), from.Y + (heightChange / 2));
            }

            // The confidence is passed through unchanged in both cases.
            return new PositionResult(from, result.Confidence);
        }

        #region Result

        /// <summary> Get a result. Continue not found flow.</summary>
        /// <returns> A new teding block.</returns>
        protected virtual BuildingBlockExecutionResult ContinueNotFound()
        {
            // Continues through the first SignalFlowPropertyBM. Throws if the block has none.
            return this.GetResult(this.GetFlowProperty<SignalFlowPropertyBM>());
        }

        /// <summary> Get a result. Continue header flow.</summary>
        /// <param name="resultType">The result type.</param>
        /// <returns> A new teding block.</returns>
        protected BuildingBlockExecutionResult ContinueHeader(ExecutionResultType resultType = ExecutionResultType.Default)
        {
            // Throws if the block has no HeaderFlowPropertyBM.
            return this.GetResult(resultType, this.GetFlowProperty<HeaderFlowPropertyBM>());
        }

        /// <summary> Get a result.</summary>
        /// <param name="properties">The result properites.</param>
        /// <returns> A new teding block.</returns>
        protected BuildingBlockExecutionResult GetResult(params IFlowPropertyBusinessModel[] properties)
        {
            return this.GetResult(ExecutionResultType.Default, properties);
        }

        /// <summary> Get a result.</summary>
        /// <param name="resultType">The result type.</param>
        /// <param name="properties">The result properites.</param>
        /// <returns> A new teding block.</returns>
        protected BuildingBlockExecutionResult GetResult(ExecutionResultType resultType, params IFlowPropertyBusinessModel[] properties)
        {
            // The params array is passed on as a sequence, so all overloads end in the one below.
            return this.GetResult(properties, resultType);
        }

        /// <summary> Get a result.</summary>
        /// <param name="properties">The result properties.</param>
        /// <param name="resultType">The result type.</param>
        /// <param name="executionContinuationType">The execution continuation.</param>
        /// <returns> A new teding block.</returns>
        protected BuildingBlockExecutionResult GetResult(IEnumerable<IFlowPropertyBusinessModel> properties, ExecutionResultType resultType = ExecutionResultType.Default, ExecutionContinuationType executionContinuationType = ExecutionContinuationType.Sequence)
        {
            // Null entries are dropped, so callers may pass optional properties looked up with
            // throwIfNotFound false. A null sequence itself makes Where throw.
            return new BuildingBlockExecutionResult(properties.Where(c => c != null), resultType, executionContinuationType);
        }
        #endregion
    }
}
