namespace NORREFEN.SelraTor.Data.Elements
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.ComponentModel;
	using System.Runtime.Serialization;
	
	#region Attribute
	
	/// <summary>
	///     Variable class that represents a single Variable on/
	///     A Variable is a visual component that DISPLAY the connection between two <see cref="SelraTorConnector"/>. 
	///     It can be enabled/disabled with the help of the <see cref="Enabled" />. 
	///     In case of an invalid <see cref="SelraTorConnector" />, request to create Variable will be treated as temporary. 
	///     When it is properly assigned with <see cref="SelraTorConnector" />, the temporary Variable will then be turned into a 
	///     properly working Variable.
	/// </summary>
	/// <reference>OpCUS p43;</reference>
	[Serializable]
	public sealed class SelraTorVariable : IDeserializationCallback  
		{
			#region Members

			/// <summary>
			///     Source <see cref="SelraTorConnector" /> of the Variable.
			/// </summary>
			[Obsolete]
			private SelraTorConnector mConnectorSource;

			/// <summary>
			///     Destination <see cref="SelraTorConnector" /> of the Variable.
			/// </summary>
			[Obsolete]
			private SelraTorConnector mConnectorDestination;

			/// <summary>
			///     Category appearance.
			/// </summary>
			private const String CategoryAppearance = "Appearance";

			/// <summary>
			///     Category data.
			/// </summary>
			private const String CategoryData = "Data";

			/// <summary>
			///     Source <see cref="SelraTorConnector" />.
			/// </summary>
			private readonly SelraTorConnector mSource;

			/// <summary>
			///     Destination <see cref="SelraTorConnector" />.
			/// </summary>
			private readonly SelraTorConnector mDestination;

			/// <summary>
			///     Description.
			/// </summary>
			private String mDescription;
			
			/// <summary>
			///     Position text.
			/// </summary>
			private Single mRelativeTextPosition;

			/// <summary>
			///     Is changed.
			/// </summary>
			[NonSerialized]
			private Boolean mIsChanged;

			/// <summary>
			///     Value. Can be null.
			/// </summary>
			[NonSerialized]
			private Object mValue;
			
			/// <summary>
			///     Is remote flag.
			/// </summary>
			[NonSerialized]
			private Boolean mIsRemote;
			
			/// <summary>
			///     Is temporary flag.
			/// </summary>
			[NonSerialized]
			private Boolean mIsTemporary;

			/// <summary>
			///     More data can be stored here using the Tag property.
			/// </summary>
			[NonSerialized]
			private Object mTag;

			/// <summary>
			///     All waypoints therefore all fix points including links.
			/// </summary>
			private PointF[] mControlPoints;

			/// <summary>
			///     Is Variable hidden.
			/// </summary>
			private readonly Boolean mHidden;

			/// <summary>
			///     Fault action and safety integrity level (absent from older files).
			/// </summary>
			[OptionalField]
			private Int32 mFaultActionID;

			[OptionalField]
			private Int32 mSIL;

			/// <summary>
			///     Connection type and value handling (absent from older files).
			/// </summary>
			[OptionalField]
			private SelraTorVariableProperty mConnectionTypeProperty = new SelraTorVariableProperty();

			[OptionalField]
			private SelraTorVariableProperty mValueHandlingProperty = new SelraTorVariableProperty();

			/// <summary>
			///     The default font.
			/// </summary>
			private Font mFont = (DefaultFont.Clone() as Font);

			/// <summary>
			///     The default graphics text color.
			/// </summary>
			private Color mForeColor = DefaultForeColor;

			/// <summary>
			///     The default graphics background color.
			/// </summary>
			private Color mBackColor = DefaultBackColor;
	
			/// <summary>
			///     Enabled flag.
			/// </summary>
			private Boolean mEnabled = true;

			#endregion

			#region Properties

			/// <summary>
			///     Gets the default font.
			/// </summary>
			public static Font DefaultFont
			{
				// Each call builds a new Font, which the caller then owns.
				get	{ return new Font("Arial", 18, FontStyle.Regular); }
			}

			/// <summary>
			///     Gets the default background color.
			/// </summary>
			///	<value>
			///		Background color.
			///	</value>
			public static Color DefaultBackColor
			{
				get	{ return Color.Transparent;	}
			}

			/// <summary>
			///     Gets the default foreground color.
			/// </summary>
			///	<value>
			///		Foreground color.
			///	</value>
			public static Color DefaultForeColor
			{
				get	{ return Color.Black; }
			}

			/// <summary>
			///     Gets a value indicating where the Variables are stored.
			/// </summary>
			/// <value>
			///     Parent <see cref="Elements.SelraTorElements" />.
			/// </value>
			private SelraTorElements Elements
			{
				// Every change notification goes through the destination's collection. When it is
				// null, the setters store the new value without notifying.
				get	{ return mDestination.Elements; }
			}
			
			/// <summary>
			///     Gets the source <see cref="SelraTorConnector"/>.
			/// </summary>
			[Category(CategoryData)]
			public SelraTorConnector Source
			{
				get	{ return mSource; }
			}
		
			/// <summary>
			///     Gets the destination <see cref="SelraTorConnector"/>.
			/// </summary>
			[Category(CategoryData)]
			public SelraTorConnector Destination
			{
				get	{ return mDestination; }
			}
		  	
			/// <summary>
			///     Gets or sets the font used to display text by the control.
			/// </summary>
			/// <value>
			///		The font.
			///	</value>
			[Category(CategoryAppearance)]
			[Description("Defines a particular format for text, including font face, size, and style attributes.")]
			[DefaultValue(typeof(Font), "Arial, 18pt")]
			public Font Font
			{
				get	{ return mFont; }
				set	
				{
					// Equality is taken before the null substitution and compares references.
					// Assigning null over a set font therefore stores a fresh default clone and
					// notifies, while assigning the current instance again does nothing.
					Boolean isSame = mFont == value;

					if (value == null)
						value = DefaultFont.Clone() as Font;

					if (isSame)
						return;

					mFont = value;

					SelraTorElements elements = Elements;
					
					if (elements == null)
						return;

					elements.UpdateVariable(this, null);
				}
			}
						
			/// <summary>
			///     Gets or sets the foreground color of the control.
			/// </summary>
			///	<value>
			///		Foreground color.
			///	</value>
			[DefaultValue(typeof(Color), "Black")]
			[Category(CategoryAppearance)]
			[Description("Get or sets the foreground color.")]
			public Color ForeColor
			{
				get	{ return mForeColor; }
				set
				{
					if (mForeColor == value)
						return;

					mForeColor = value;

					SelraTorElements elements = Elements;
					
					if (elements == null)
						return;

					elements.UpdateVariable(this, null);
				}
			}

			/// <summary>
			///     Gets or sets the background color of the control.
			/// </summary>
			///	<value>
			///		Background color.
			///	</value>
			[DefaultValue(typeof(Color), "Transparent")]
			[Category(CategoryAppearance)]
			[Description("Get or sets the background color.")]
			public Color BackColor
			{
				get	{ return mBackColor; }
				set
				{
					if (mBackColor == value)
						return;

					mBackColor = value;

					SelraTorElements elements = Elements;

					if (elements == null)
						return;

					elements.UpdateVariable(this, null);
				}
			}
						
			/// <summary>
			///     Gets or sets the description.
			/// </summary>
			/// <value>
			///     The description.
			/// </value>
			[Category(CategoryData)]
			[Description("Get or sets the description.")]
			public String Description
			{
				get	{ return mDescription; }
				set
				{
					value = (value == null ? null : value.Trim());

					// The value is trimmed before the ordinal comparison. For example, "  Pump "
					// over "Pump" counts as unchanged and raises no update; case differences do
					// count as changes.
					if (String.Compare(mDescription, value, StringComparison.Ordinal) == 0)
						return;

					mDescription = value;

					SelraTorElements elements = Elements;
					
					if (elements == null)
						return;

					elements.UpdateVariable(this, null);
				}
			}

            [Category(CategoryData)]
            [Description("Get or sets the position of text relatively to the link length. Value must between 0 and 1.")]
			[DefaultValue(typeof(Single), "0")]
			public Single RelativeTextPosition
			{
				get	{ return mRelativeTextPosition; }
				set
				{
					// The comparison is made before clamping. For example, setting 1.5 while the
					// value is 1 stores 1 again and still notifies.
					if (mRelativeTextPosition == value)
						return;

					if (value < 0)
						value = 0;

					if (value > 1)
						value = 1;

					mRelativeTextPosition = value;

					SelraTorElements elements = Elements;
					
					if (elements == null)
						return;

					// This is the only setter that passes its property name to UpdateVariable; the
					// others pass null.
					elements.UpdateVariable(this, "RelativeTextPosition");
				}
			}
					
			/// <summary>
			///     Gets or sets a value indicating whether Variable value has changed. 
			/// </summary>
			/// <value>
			/// Whehter Variable value has changed or not.
			/// </value>
			[Category(CategoryData)]
			public Boolean IsChanged
			{
				get	{ return mIsChanged; }

				set	{ mIsChanged = value;	}
			} 
						
			/// <summary>
			///     Gets or sets the value in the Variable.
			/// </summary>
			/// <value>
			///     Value in the Variable.
			/// </value>
			[Category(CategoryData)]
			public Object Value
			{
				get	{ return mValue; }
				internal set { mValue = value;	}
			}

			/// <summary>
			///     Gets a value indicating whether Variable is enable or not.
			/// </summary>
			/// <value>
			/// Whether Variable is enable or not.
			/// </value>
			[Category(CategoryData)]
			[Description("Enable or disable the link. This can be used to disable links without deleting them.")]
			[DefaultValue(typeof(Boolean), "True")]
			public Boolean Enabled
			{
				get	{ return mEnabled;	}
				set
				{
					// The flag is stored before the early return; the update is raised only on an
					// actual change.
					Boolean isSame = mEnabled == value;

					mEnabled = value;

					if (isSame)
						return;

					SelraTorElements elements = Elements;

					if (elements == null)
						return;

					elements.UpdateVariable(this, null);
				}
			}
					
			/// <summary>
			///     Gets or sets a value indicating whether Variable value is remote or not.
			///     Remote value is a value on a remote device.
			/// </summary>
			/// <value>
			///     Whether Variable value is remote value or not.
			/// </value>
			[Category(CategoryData)]
			public Boolean IsRemote
			{
				get	{ return mIsRemote; }
				internal set	{ mIsRemote = value; }
			}

			/// <summary>
			///     Gets a value indicating whether Variable is temporary Variable.
			/// </summary>
			/// <value>
			///     Whether Variable is temporary Variable.
			/// </value>
			internal Boolean IsTemporary
			{
				get	{ return mIsTemporary; }
			}

			/// <summary>
			///      Any type derived from the Object class can be assigned to this property.
			///      It includes data for the Variable. 
			///      The default is null.
			/// </summary>
			/// <value>
			/// Any type derived.
			/// </value>
			[Category(CategoryData)]
			[Description("Any type derived from the Object class can be assigned to this property. It includes data for the Variable. The default is null.")]
			public Object Tag
			{
				get	{ return mTag; }
				set	{ mTag = value; }
			}

			/// <summary>
			///     Gets or set the Variable waypoints.
			///     The first and the last point are the starting point and the end point.
			///     The remaining points are the fix points in the Variable path. 
			/// </summary>
			/// <remarks>All points are relative to the client area.</remarks>
			/// <value>
			///     The Variable waypoints. 
			/// </value>
			[Category(CategoryData)]
			public PointF[] ControlPoints
			{
				get	{ return mControlPoints; }
				set	{ mControlPoints = value; }
			}
		
			/// <summary>
			///     Gets a value indicating whether Variable is hidden.
			/// </summary>
			/// <value>True/False</value>
			[Description("Flag whether Variable is hidden.")]
			[Category(CategoryData)]
			public Boolean Hidden
			{
				get	{ return mHidden;	}
			}

			/// <summary>
			///     Gets or sets the fault action of the Variable (0: none) and its safety integrity
			///     level. The editor propagates a connector across containers only along Variables
			///     with no fault action at SIL 4.
			/// </summary>
			[Category(CategoryData)]
			public Int32 FaultActionID
			{
				get	{ return mFaultActionID; }
				set	{ mFaultActionID = value; }
			}

			/// <inheritdoc cref="FaultActionID"/>
			[Category(CategoryData)]
			public Int32 SIL
			{
				get	{ return mSIL; }
				set	{ mSIL = value; }
			}

			/// <summary>
			///     Gets the connection type of the Variable (see <see cref="SelraTorValueConnectionType" />).
			/// </summary>
			[Category(CategoryData)]
			public SelraTorVariableProperty ConnectionTypeProperty
			{
				get	{ return mConnectionTypeProperty; }
			}

			/// <summary>
			///     Gets how the Variable handles a missing or empty value (see <see cref="SelraTorValueValueHandling" />).
			/// </summary>
			[Category(CategoryData)]
			public SelraTorVariableProperty ValueHandlingProperty
			{
				get	{ return mValueHandlingProperty; }
			}

			/// <summary>
			///     States of a Variable: temporary (no source yet, while it is dragged) or linked
			///     between two <see cref="SelraTorConnector" />.
			/// </summary>
			public enum EnumLinkType
			{
				Temporary = 0,
				Linked = 1,
			}

			/// <summary>
			///     Gets whether the Variable is temporary or links two connectors.
			/// </summary>
			[Category(CategoryData)]
			public EnumLinkType LinkType
			{
				get	{ return mSource == null || mIsTemporary ? EnumLinkType.Temporary : EnumLinkType.Linked; }
			}
		
			#endregion
		
			#region Constructors

			/// <summary>
			///     Constructs a Variable with collection of Variables, source, destination and hidden. 
			/// </summary>
			/// <param name="source"> 
			///     The source connector.
			/// </param>
			/// <param name="destination"> 
			///     The destination connector.
			/// </param>
			/// <param name="hidden"> 
			///     Indicating whether variable should be hidden or not. Used only from <see cref="SelraTorFunctionBlock" />. By default false.
			/// </param>
			internal  SelraTorVariable(SelraTorConnector source, SelraTorConnector destination, Boolean hidden)
			{
				// Validation runs first, so a rejected pair throws before either connector's
				// mVariables list is changed.
				Initialize(source, destination);

				// The Empty connector marks a temporary link. In that case mSource stays null
				// rather than holding Empty.
				if (source != SelraTorConnector.Empty)
					mSource = source;
				
				mDestination = destination;

				if (mSource != null)
					mSource.mVariables.Add(this);

				// A source-less (temporary) Variable goes to the front of the destination's list;
				// a linked one is appended at the end.
				if (mSource == null)
					mDestination.mVariables.Insert(0, this);
				else
					mDestination.mVariables.Add(this);

				mHidden = hidden;
			}
			
			/// <summary>
			///     Validates whether a Variable can be created between the two <see cref="SelraTorConnector" />.
			/// </summary>
			/// <param name="source"> 
			///     The source connector.
			/// </param>
			/// <param name="destination"> 
			///     The destination connector.
			/// </param>
			internal static void Initialize(SelraTorConnector source, SelraTorConnector destination)
			{
				if (source == null)
					throw new ArgumentException("Variable can only be created with a source SelraTorConnector.");

				if (destination == null)
					throw new ArgumentException("Variable can only be created with a destination SelraTorConnector.");

				if (!destination.IsInput)
					throw new ArgumentException("The destination of a Variable must be an input SelraTorConnector.");

				SelraTorElements elements = destination.Elements;

				if (elements == null)
					throw new ArgumentException("The destination SelraTorConnector is not assigned to any SelraTorElements.");

				// With an Empty source only the destination checks apply. This lets a link being
				// dragged attach to any input that belongs to a collection.
				if (source == SelraTorConnector.Empty)
					return;

				// The source must be an output, because the destination has already been checked
				// as an input.
				if (source.IsInput)
					throw new ArgumentException("An output <-> output / input <-> input connection of the same ConnectorTypes is not allowed!");

				if (source.FunctionBlock == null || destination.FunctionBlock == null)
					throw new ArgumentException("Depending on FunctionBlock type, you cannot define the Variable between FunctionBlock on canvas and cursor. The cursor is always therefore always presented by the other one.");

				if (source.FunctionBlock == destination.FunctionBlock)
					throw new ArgumentException("An output <-> input connection of the same FunctionBlocks is not allowed!");

				elements = source.Elements;

				if (elements == null)
					throw new ArgumentException("The source SelraTorConnector is not assigned to any SelraTorElements.");

				// Both connectors are looked up in the source's collection, so a pair split across
				// two collections is rejected here.
				if (!elements.ValidateConnectorExist(source) || !elements.ValidateConnectorExist(destination))
					throw new ArgumentException("Variable can only be created with source and destination that are in the SelraTorConnector collection.");

				// A second Variable between the same source and destination is refused.
				if (elements.ValidateVariableExist(source, destination))
					throw new ArgumentException("Function block connection into backside already exists!");

				if (!elements.ValidateFunctionBlockExist(source.FunctionBlock) || !elements.ValidateFunctionBlockExist(destination.FunctionBlock))
					throw new ArgumentException("Variable can only be created with source and destination that are in the SelraTorFunctionBlock collection.");

				// Data type and configuration compatibility are checked only for a real source,
				// after the membership checks.
				SelraTorElements.CompatibilityOfDataType(source, destination);

				SelraTorElements.CompatibilityOfFbConfig(source, destination);

				if (!source.IsFbConfig)
					return;
				
				// The table is disposed after the check. A configuration source whose block yields
				// a null or empty settings table cannot be linked.
				using (DataTable variables = SelraTorFunctionBlockConfiguration.GetSettingDataTable(source.FunctionBlock))
				{
					if (variables == null || variables.Rows.Count == 0)
						throw new ArgumentException("It is impossible to create the desire Variable because the source SelraTorCanvas.FunctionBlock has empty SelraTorFunctionBlockConfiguration collection.");
				}
			}
			
			/// <summary>
			///     Convert into the temporary Variable. 
			///     The Variable is used while dragging the Variable from one connector to another.
			/// </summary>
			/// <param name="destination">
			///     The destination connector.
			/// </param>
			/// <param name="isTemporary">
			///     Flag whether Variable is temporary.
			/// </param>
			internal SelraTorVariable(SelraTorConnector destination, Boolean isTemporary)
				: this(SelraTorConnector.Empty, destination, false)
			{
				// A temporary Variable starts out showing the destination's current value.
				mValue = destination.Value;
				mIsTemporary = isTemporary;
			}
			
			#endregion

			#region Public methods

			/// <summary>
			///     Convert into the string.
			/// </summary>
			/// <returns>
			///     A string that represents the current Object. 
			/// </returns> 
			public override String ToString()
			{
				// A temporary Variable has a null source, which prints as an empty text after
				// "Source:".
				return String.Format("Source: {0}; Destination: {1}", mSource, mDestination);
			}

			/// <summary>
			///     Clones the Variable data into another Variable.
			/// </summary>
			/// <param name="original">
			///     The original Variable.
			/// </param>
			public void Clone(SelraTorVariable original)
			{
				Clone(original, SizeF.Empty);
			}
			
			/// <summary>
			///     Clones the Variable data into another Variable.
			/// </summary>
			/// <param name="original">
			///     The original Variable.
			/// </param>
			/// <param name="controlPointsOffset">
			///     The offset of the Variable control points.
			/// </param>
			public void Clone(SelraTorVariable original, SizeF controlPointsOffset)
			{
				// Only display and state data are copied. Source, destination, Hidden, IsRemote
				// and Tag stay as they are, and no update is raised.
				mDescription = original.Description;
				mIsChanged = original.IsChanged;
				mIsTemporary = original.IsTemporary;
				mValue = original.Value;

				// The font is cloned so the two Variables never share one Font instance. A null
				// font on the original becomes a default clone.
				mFont = (original.Font == null ? DefaultFont.Clone() : original.Font.Clone()) as Font;
				mForeColor = original.ForeColor;
				mEnabled = original.Enabled;
				// PointF is a value type, so cloning the array copies the points themselves.
				// Shifting them below leaves the original's waypoints unchanged.
				mControlPoints = (original.ControlPoints == null ? null : original.ControlPoints.Clone() as PointF[]);
				mBackColor = original.BackColor;
				mRelativeTextPosition = original.RelativeTextPosition;
				mConnectionTypeProperty.Value = original.ConnectionTypeProperty.Value;
				mValueHandlingProperty.Value = original.ValueHandlingProperty.Value;

				// An empty offset skips the shift. Otherwise each point moves by the offset; for
				// example, (10, 20) with an offset of (5, -5) becomes (15, 15).
				if (mControlPoints == null || controlPointsOffset.IsEmpty)
					return;

				for (Int32 i = 0; i < mControlPoints.Length; i++)
					mControlPoints[i] = PointF.Add(mControlPoints[i], controlPointsOffset);
			}

			#endregion

			#region Implements interface IDeserializationCallback

			/// <summary>
			///     Method that is called when Variable is de-serialized.
			/// </summary>
			/// <param name="sender">
			///     The sender object.
			/// </param>
			void IDeserializationCallback.OnDeserialization(Object sender)
			{
				if (mConnectorSource != null)
				{
					// The obsolete field is set only when the stored data carries the connector
					// there. Its value is moved into the readonly mSource, which can be assigned
					// outside a constructor only through reflection, and then cleared so the
					// reference is held in one place.
					typeof(SelraTorVariable).GetField("mSource", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(this, mConnectorSource);
					mConnectorSource = null;
				}

				if(mConnectorDestination != null)
				{
					// Same move for the destination. It must run before the Elements lookup below,
					// because Elements reads through mDestination.
					typeof(SelraTorVariable).GetField("mDestination", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(this, mConnectorDestination);
					mConnectorDestination = null;
				}
				
				// Field initializers do not run when the object is deserialized, so a font or
				// color missing from the stream comes back null or empty. The defaults are applied
				// here instead.
				if (mFont == null)
					mFont = (DefaultFont.Clone() as Font);

				if (mForeColor.IsEmpty)
					mForeColor = DefaultForeColor;

				if (mConnectionTypeProperty == null)
					mConnectionTypeProperty = new SelraTorVariableProperty();

				if (mValueHandlingProperty == null)
					mValueHandlingProperty = new SelraTorVariableProperty();

				// A file with no collection, no version, or a version below 2.8 always loads with
				// Enabled set to true, whatever was stored. From 2.8 on, the stored flag is kept.
				Boolean loadAndSetEnableProperty = this.Elements == null || this.Elements.FileVersion == null || this.Elements.FileVersion < new Version(2, 8);

				if(loadAndSetEnableProperty)
					mEnabled = true;
			}
#endregion

			#region Internal methods

			/// <summary>
			///     Main method that link two <see cref="SelraTorConnector" />.
			/// </summary>
			/// <param name="source">
			///     The source connector.
			/// </param>
			/// <param name="destination">
			///     The destination connector.
			/// </param>
			internal void Link(SelraTorConnector source, SelraTorConnector destination)
			{
				// mSource and mDestination are readonly, so they are replaced through reflection,
				// and only when the reference differs. Only these two references change here;
				// neither connector's mVariables list is touched.
				if (mSource != source)
					typeof(SelraTorVariable).GetField("mSource", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(this, source);

				if (mDestination != destination)
					typeof(SelraTorVariable).GetField("mDestination", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(this, destination);
			}
			#endregion
		}
}
#endregion
