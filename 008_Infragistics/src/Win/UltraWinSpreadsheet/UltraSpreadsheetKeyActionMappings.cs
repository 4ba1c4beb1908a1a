/*
 * Builds the spreadsheet's default key-to-action mappings and its action state mappings from the
 * spreadsheet command definitions. LoadDefaultMappings makes one mapping per key gesture of each
 * command wrapper and ORs in that command's minimum states. CreateActionStateMappingsCollection
 * makes one entry per minimum-state definition, then adds an unrestricted entry for each command
 * id left over. Commands become actions by numeric value, so a SpreadsheetCommandType and the
 * UltraSpreadsheetAction with the same number are treated as the same operation.
 */
using System;
using System.Collections;
using Infragistics.Shared;
using System.Collections.Generic;
using Infragistics.Controls.Grids.Core;
using Infragistics.Controls.Primitives;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSpreadsheet
{
    /// <summary>
    /// A specialized <see cref="DisposableObjectCollectionBase"/> derived collection used for the key action mappings
    /// for the <see cref="UltraSpreadsheet"/> control.
    /// </summary>
    public class UltraSpreadsheetKeyActionMappings : KeyActionMappingsBase
    {
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the UltraSpreadsheetKeyActionMappings
		/// </summary>
		public UltraSpreadsheetKeyActionMappings() : base( Enum.GetValues( typeof(UltraSpreadsheetAction) ).Length ) {}
        #endregion Constructor

        #region Methods

        #region Public Methods

        #region LoadDefaultMappings

        /// <summary>
        /// Resets the contents of the collection to its default state.
        /// </summary>
        /// <seealso cref="UltraSpreadsheetAction"/>
        public override void LoadDefaultMappings()
        {
            // Keyed by command id so each wrapper's minimum states are found in one lookup;
            // ToDictionary throws if two minimum-state definitions share a command id.
            Dictionary<SpreadsheetCommandType, CommandsHelper<SpreadsheetCommandType>.CommandDefinition> minimumStatesDictonary = 
                SpreadsheetCommandsHelper.GetMinimumStates().ToDictionary(n => n._command);

            // The static factory is passed in so the generic generator can produce
            // UltraSpreadsheetKeyActionMapping instances without knowing that type.
            KeyActionMappingBase[] keyActionMappings = GenerateDefaultMappings<SpreadsheetCommandType>(
                SpreadsheetCommandsHelper.GetCommandWrappers(),
                typeof(UltraSpreadsheetAction), 
                GenerateKeyActionMapping,
                minimumStatesDictonary);
            
            // Mappings are appended in generated order: wrapper order, then gesture order within
            // each wrapper.
            for (int i = 0; i < keyActionMappings.Length; i++)
                Add(keyActionMappings[i]);
        }
        #endregion //LoadDefaultMappings

        #region this[ int index ]

		/// <summary>
		/// Returns or sets the UltraSpreadsheetKeyActionMapping for a given index location in the collection.
		/// </summary>
		/// <param name="index">Index location of the UltraSpreadsheetKeyActionMapping to get or set.</param>
		public new UltraSpreadsheetKeyActionMapping this[ int index ]
		{
			get
			{
				// The loaded check runs before the index is used, so the index refers to the list
				// as VerifyMappingsAreLoaded leaves it.
				this.VerifyMappingsAreLoaded();

				// The cast expects every stored item to be an UltraSpreadsheetKeyActionMapping; an
				// item of another KeyActionMappingBase type at this index would throw
				// InvalidCastException.
				return (UltraSpreadsheetKeyActionMapping)base.GetItem(index);
			}
			set 
			{ 
				this.VerifyMappingsAreLoaded();

				this.List[ index ] = value; 
			}
		} 
        #endregion //this

        #region CopyTo

		/// <summary>
        /// Copies the contents of the collection into the specified array beginning at the array index provided.
 		/// </summary>
		/// <param name="array">Array to copy the contents of the collection into.</param>
		/// <param name="arrayIndex">Index into the <paramref name="array"/> where the copy of the collection should begin.</param>
		public void CopyTo( UltraSpreadsheetKeyActionMapping[] array, int arrayIndex )
        {
            base.CopyTo( array, arrayIndex ); 
		}
        #endregion //CopyTo

        #region GetEnumerator

        /// <summary>
		/// Returns an enumerator that iterates through the UltraSpreadsheetKeyActionMapping objects.
        /// </summary>
		/// <returns>A <see cref="UltraSpreadsheetKeyActionMappingEnumerator"/> instance that can be used to iterate through the collection.</returns>
		public UltraSpreadsheetKeyActionMappingEnumerator GetEnumerator()
        {
			// The same loaded check as the indexer runs before enumeration begins.
			this.VerifyMappingsAreLoaded();

			return new UltraSpreadsheetKeyActionMappingEnumerator(this);
        }
        #endregion //GetEnumerator

        #endregion Public Methods

        #region Internal methods

        #region CreateActionStateMappingsCollection

        /// <summary>
        /// Creates the collection of action state mappings.
        /// </summary>
        /// <returns>The new action state mappings collection.</returns>
        protected override ActionStateMappingsCollection CreateActionStateMappingsCollection()
        {
            // Uses the same minimum-state definitions that LoadDefaultMappings merges into key
            // mappings, so both agree on each command's state limits.
            ActionStateMapping[] actionStateMappings = GenerateActionStateMappings<SpreadsheetCommandType>(
                SpreadsheetCommandsHelper.GetMinimumStates(),
                typeof(UltraSpreadsheetAction));

            ActionStateMappingsCollection actionStateMappingsCollection =
                new ActionStateMappingsCollection(actionStateMappings);

            return actionStateMappingsCollection;
        }
        #endregion CreateActionStateMappingsCollection

        #endregion Internal methods

        #endregion Methods

        #region Private methods

        #region GenerateActionStateMappings

        private static ActionStateMapping[] GenerateActionStateMappings<TCommandId>(CommandsHelper<TCommandId>.CommandDefinition[] commandDefinitions, Type actionType)
            where TCommandId : struct
        {
            // Records which commands have a definition, so the second pass adds entries only for
            // the others.
            HashSet<TCommandId> processedCommands = new HashSet<TCommandId>();
            List<ActionStateMapping> result = new List<ActionStateMapping>(commandDefinitions.Length);

            foreach (var commandDefinition in commandDefinitions)
            {
                System.Enum action = ConvertCommandToAction(commandDefinition._command, actionType);
                ActionStateMapping mapping = new ActionStateMapping(action, commandDefinition._disallowedState, commandDefinition._requiredState);
                result.Add(mapping);
                // A repeated command is stored once in the set, but each of its definitions still
                // produced a mapping above, so duplicate definitions give duplicate mappings.
                processedCommands.Add(commandDefinition._command);
            }

            // Enum.GetValues covers every named command value, so each command ends up with at
            // least one action state mapping.
            foreach (TCommandId commandId in Enum.GetValues(typeof(TCommandId)))
            {
                if (processedCommands.Contains(commandId) == false)
                {
                    System.Enum action = ConvertCommandToAction(commandId, actionType);
                    // Zero disallowed and zero required states mean the action is not limited by
                    // any state.
                    ActionStateMapping mapping = new ActionStateMapping(action, 0, 0);
                    result.Add(mapping);
                }
            }

            return result.ToArray();
        }
        #endregion //GenerateActionStateMappings

        #region ConvertCommandToAction
        private static Enum ConvertCommandToAction<TCommandId>(TCommandId command, Type actionType)
            where TCommandId : struct
        {
            // Convert.ChangeType converts the enum through its underlying integer, so a command
            // with value 5 becomes 5L. Enum.ToObject then builds the action with that same number
            // and does not check that an action with that name exists.
            long commandAsLong = (long)Convert.ChangeType(command, typeof(long));
            Enum action = (Enum)Enum.ToObject(actionType, commandAsLong);
            return action;
        }
        #endregion //ConvertCommandToAction

        #region GenerateDefaultMappings

        private static KeyActionMappingBase[] GenerateDefaultMappings<TCommandId>(
            CommandsHelper<TCommandId>.CommandWrapper[] commandWrappers,
            Type actionType,
            Func<Keys, Enum, long, long, SpecialKeys, SpecialKeys, KeyActionMappingBase> keyActionMappingFactory,
            Dictionary<TCommandId, CommandsHelper<TCommandId>.CommandDefinition> minimumStatesDictonary) where TCommandId : struct
        {
            List<KeyActionMappingBase> result = new List<KeyActionMappingBase>(commandWrappers.Length);

            foreach (CommandsHelper<TCommandId>.CommandWrapper wrapper in commandWrappers)
            {
                Enum action = ConvertCommandToAction(wrapper._command, actionType);

                foreach (CommandsHelper<TCommandId>.KeyGesture keyGesture in wrapper._keyGestures)
                {
                    // Each gesture starts again from the wrapper's own states, so bits merged for
                    // one gesture never carry over to the next.
                    long disallowedState = wrapper._disallowedState;
                    long requiredState = wrapper._requiredState;

                    CommandsHelper<TCommandId>.CommandDefinition commandDefinition;
                    bool foundMinimumStates = minimumStatesDictonary.TryGetValue(wrapper._command, out commandDefinition);

                    if (foundMinimumStates)
                    {
                        // OR widens both sets. For example, if the wrapper's disallowed bits are 1
                        // and the minimum disallowed bits are 4, the mapping gets 5 and is blocked
                        // in either state.
                        disallowedState |= commandDefinition._disallowedState;
                        requiredState |= commandDefinition._requiredState;
                    }

                    // Disallowed modifiers come from the wrapper and apply to every gesture;
                    // required modifiers come from each gesture's own keys.
                    var specialKeysDisallowed = GetSpecialKeys(wrapper._disallowedModifierKeys);
                    var specialKeysRequired = GetSpecialKeys(keyGesture._modifierKeys);

                    KeyActionMappingBase map = keyActionMappingFactory(keyGesture._key, action, disallowedState, requiredState, specialKeysDisallowed, specialKeysRequired);
                    result.Add(map);
                }
            }

            return result.ToArray();
        }
        #endregion //GenerateDefaultMappings

        #region GenerateKeyActionMapping

        private static KeyActionMappingBase GenerateKeyActionMapping(Keys keyCode, Enum actionCode, long stateDisallowed, long stateRequired, SpecialKeys specialKeysDisallowed, SpecialKeys specialKeysRequired)
        {
            // The long state values are cast back to UltraSpreadsheetState unchanged, so their
            // bits are read as that enum's flags.
            return new UltraSpreadsheetKeyActionMapping(keyCode, (UltraSpreadsheetAction)actionCode, (UltraSpreadsheetState)stateDisallowed, (UltraSpreadsheetState)stateRequired, specialKeysDisallowed, specialKeysRequired);
        }
        #endregion //GenerateKeyActionMapping

        #region GetSpecialKeys

        private static SpecialKeys GetSpecialKeys(Keys keys)
        {
            SpecialKeys specialKeys = 0;

            // Each test masks the whole flag, so Keys.Control | Keys.C sets Ctrl and the key code
            // bits are ignored.
            if (Keys.Control == (Keys.Control & keys))
                specialKeys |= SpecialKeys.Ctrl;
            if (Keys.Alt == (Keys.Alt & keys))
                specialKeys |= SpecialKeys.Alt;
            // Shift is set by the Shift modifier flag, and also when the value contains every bit
            // of the LShiftKey or RShiftKey key code.
            if (Keys.Shift == (Keys.Shift & keys) || Keys.LShiftKey == (Keys.LShiftKey & keys) || Keys.RShiftKey == (Keys.RShiftKey & keys))
                specialKeys |= SpecialKeys.Shift;

            // With no modifier matched, the result stays 0, meaning no special keys; for example,
            // a plain Keys.F2 gives 0.
            return specialKeys;
        }
        #endregion //GetSpecialKeys

        #endregion Private Methods

        #region UltraSpreadsheetKeyActionMappingEnumerator class

        /// <summary>
		/// Enumerator class used in the GetEnumerator method.
		/// </summary>
		public class UltraSpreadsheetKeyActionMappingEnumerator : DisposableObjectEnumeratorBase
        {
			/// <summary>
			/// Initializes a new instance of the UltraSpreadsheetKeyActionMappingEnumerator class.
			/// </summary>
			/// <param name="mappings">The UltraSpreadsheetKeyActionMappings to enumerate.</param>
			public UltraSpreadsheetKeyActionMappingEnumerator( UltraSpreadsheetKeyActionMappings mappings ) 
				: base( mappings ) { }
			
			/// <summary>
            /// Gets the current element in the collection.
			/// </summary>
			/// <returns>Returns the current <see cref="UltraSpreadsheetKeyActionMapping"/> element in the collection.</returns>
            public UltraSpreadsheetKeyActionMapping Current { get { return (UltraSpreadsheetKeyActionMapping)((IEnumerator)this).Current; } }
		}
        #endregion UltraSpreadsheetKeyActionMappingEnumerator class
    }
}
