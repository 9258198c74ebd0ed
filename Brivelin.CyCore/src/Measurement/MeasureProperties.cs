/*
 * Holds the drawing and labelling settings for a measure: its type, margin and text styles, four
 * sets of line properties, a fill, lengths, rounding and unit options. It also turns a length into
 * label text. Values reach an instance in four ways: the type constructor's built-in defaults, the
 * copy constructor through CopyValuesTo, versioned deserialization, or ReadDefaults from a
 * configuration category. GetObjectData and WriteDefaults store the same values back.
 * AddDialogPages builds editor pages bound to the instance. GetFormatedText replaces TextModifier
 * as it builds the label, so callers must read TextModifier after each call.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;

using Brivelin.CyCore.Text;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Attributes;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyMath;



namespace Brivelin.CyCore.Measurement
{
	/// <summary>
	/// The class version of 3 matches CurrentDataVersion and the literal 3 that GetObjectData
	/// stamps, so all three move together when a field is added.
	/// </summary>
	[Serializable()]
	[ClassVersionAttribute(3)]
	public class MeasureProperties : BaseProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
	{
		#region Public Members
		/// <summary>
		/// Prefixed by GetFormatedText to a height label whose value is zero, in the DIN 1356 mm
		/// and cm formats.
		/// </summary>
		public const char PlusMinus = '±';

		private const double DefaultGuideLength = 0.5;
		private const double DefaultGuideOffset = 0.5;
		private const double DefaultMarginLength = 0.15;
		/// <summary>
		/// The highest DataVersion the deserialization constructor knows; each step adds fields
		/// read under its own guard.
		/// </summary>
		private const int CurrentDataVersion = 3;



		/// <summary>
		/// Builds a new instance with built-in defaults; the measure type is also passed to the
		/// base and to the text properties as an integer sub-kind.
		/// </summary>
		public MeasureProperties(MeasureType measureType) :
			base(typeof(BMeasure), (int)measureType)
		{
			mMeasureType = measureType;
			mMarginStyle = MarginStyle.Slash;
			mTextBehavior = TextBehavior.Top;
			mDecimalPlaces = 2;

			mTextProps = new TextProperties(typeof(BMeasure), (int)measureType);

			mExtensionLength = 0.15;

			mLineProps = new LineProperties();
			mLineProps.LineColor = Color.Black;
			mLineProps.PenStyle = PenStyle.Solid;
			mLineProps.LineStyle = LineStyle.Solid;
			mLineProps.Width = 0.25f;

			mGuideLength = DefaultGuideLength;

			mGuideLineProps = new LineProperties();
			mGuideLineProps.LineColor = Color.Black;
			mGuideLineProps.PenStyle = PenStyle.Solid;
			mGuideLineProps.LineStyle = LineStyle.Solid;
			mGuideLineProps.Width = 0.25f;

			mMarginLength = DefaultMarginLength;

			mMarginLineProps = new LineProperties();
			mMarginLineProps.LineColor = Color.Black;
			mMarginLineProps.PenStyle = PenStyle.Solid;
			mMarginLineProps.LineStyle = LineStyle.Solid;
			mMarginLineProps.Width = 0.25f;

			mSectionGuideLineProps = new LineProperties();

			mHeightFillProps = new FillProperties();
			// Only Height2 starts with a solid black fill; every other type, Height1 included,
			// starts unfilled.
			if (measureType == MeasureType.Height2)
			{
				mHeightFillProps.FillStyle = FillStyle.Solid;
				mHeightFillProps.FillColor = Color.Black;
			}
			else
			{
				mHeightFillProps.FillStyle = FillStyle.None;
			}

			DataVersion = CurrentDataVersion;

			mSuperscriptLastPlace = false;
			mRoundLastPlace05 = false;
			mConformDIN1356 = true;
			mMeasureSystem = 0;
			mMeasureFlags = MeasureFlags.MeterAndCentimeter;

			mTextModifier = null;

			// Replaces the 0 set just above with the ID of the global length unit's presentation
			// description, narrowed to a byte.
			Unit imperial = (Unit)GlobalConfig.Units[(int)UnitType.Length].Clone();
			if (imperial != null)
			{
				mMeasureSystem = (byte)imperial.PresentationDescription.ID;
			}

			mGuideOffset = DefaultGuideOffset;
		}


		public MeasureProperties(MeasureProperties source) :
			base(source)
		{
			if (source == null)
			{
				throw new BaseArgumentNullException("source", "Trying to initialize a 'MeasureProperties' object using a null reference.");
			}

			// Fresh sub-objects are created so that CopyValuesTo copies into them member by
			// member, rather than sharing the source's instances.
			mTextProps = new TextProperties(typeof(BMeasure), (int)mMeasureType);
			mLineProps = new LineProperties();
			mGuideLineProps = new LineProperties();
			mMarginLineProps = new LineProperties();
			mSectionGuideLineProps = new LineProperties();
			mHeightFillProps = new FillProperties();

			// Copied here because the private CopyValuesTo does not copy the text modifier.
			if (source.mTextModifier != null)
			{
				mTextModifier = new V2DTextModifier(source.TextModifier);
			}

			// The argument's static type is MeasureProperties, so this resolves to the private
			// overload and skips the type checks of the public one.
			source.CopyValuesTo(this);
		}

		#endregion


		#region Serialization Support
		/// <summary>
		/// Fields that exist since version 0 are read unconditionally and throw if absent; later
		/// fields are read under DataVersion guards, as set by the base constructor.
		/// </summary>
		protected MeasureProperties(SerializationInfo info, StreamingContext context) :
			base(info, context)
		{
			mMeasureType = (MeasureType)info.GetValue("MeasureType", typeof(MeasureType));
			mMarginStyle = (MarginStyle)info.GetValue("MarginStyle", typeof(MarginStyle));
			mTextBehavior = (TextBehavior)info.GetValue("TextBehavior", typeof(TextBehavior));
			mDecimalPlaces = (int)info.GetValue("DecimalPlaces", typeof(int));

			mTextProps = (TextProperties)info.GetValue("TextProps", typeof(TextProperties));

			mExtensionLength = (double)info.GetValue("ExtensionLength", typeof(double));

			mLineProps = (LineProperties)info.GetValue("LineProps", typeof(LineProperties));

			mGuideLength = (double)info.GetValue("GuideLength", typeof(double));

			mGuideLineProps = (LineProperties)info.GetValue("GuideLineProps", typeof(LineProperties));

			mMarginLength = (double)info.GetValue("MarginLength", typeof(double));

			mMarginLineProps = (LineProperties)info.GetValue("MarginLineProps", typeof(LineProperties));

			mSectionGuideLineProps = (LineProperties)info.GetValue("SectionGuideLineProps", typeof(LineProperties));

			mHeightFillProps = (FillProperties)info.GetValue("HeightFillProps", typeof(FillProperties));


			// Assigned before the versioned reads, so data from an older version or a failed read
			// leaves these constructor defaults in place.
			mSuperscriptLastPlace = false;
			mRoundLastPlace05 = false;
			mConformDIN1356 = true;
			mMeasureSystem = 0;
			mMeasureFlags = MeasureFlags.MeterAndCentimeter;

			mTextModifier = null;

			Unit imperial = (Unit)GlobalConfig.Units[(int)UnitType.Length].Clone();
			if (imperial != null)
			{
				mMeasureSystem = (byte)imperial.PresentationDescription.ID;
			}
			
			// Version 1 adds the two rounding flags, version 2 adds unit, flags and text modifier,
			// and version 3 adds the guide offset. Each group sits in its own try block that logs
			// and continues.
			if (DataVersion >= 1)
			{
				try
				{
					mSuperscriptLastPlace = (bool)info.GetValue("SuperscriptLastPlace", typeof(bool));
					mRoundLastPlace05 = (bool)info.GetValue("RoundLastPlace05", typeof(bool));
				}
				catch (Exception e)
				{
					Logging.Log(this, e);
				}

				if (DataVersion >= 2)
				{
					// One failing read stops the rest of this group; for example, a missing
					// "MeasureUnit" also leaves MeasureFlags and TextModifier at their defaults.
					try
					{
						mConformDIN1356 = (bool)info.GetValue("ConformDIN1356", typeof(bool));
						mMeasureSystem = (byte)info.GetValue("MeasureUnit", typeof(byte));
						mMeasureFlags = (MeasureFlags)info.GetValue("MeasureFlags", typeof(MeasureFlags));
						mTextModifier = (V2DTextModifier)info.GetValue("TextModifier", typeof(V2DTextModifier));
					}
					catch (Exception e)
					{
						Logging.Log(this, e);
					}

					// For data below version 3 mGuideOffset is never assigned and stays 0.0, not
					// DefaultGuideOffset.
					if (DataVersion >= 3)
					{
						try
						{
							// The lower-case key must match the one written by GetObjectData.
							mGuideOffset = info.GetDouble("guideOffset");
						}
						catch (Exception e)
						{
							Logging.Log(this, e);
						}
					}
				}
			}
		}
		#endregion


		public MeasureType MeasureType
		{
			get { return mMeasureType; }
			set { mMeasureType = value; }
		}


		[AssignableProperty(typeof(ResourceHelper), "strMarginStyle", AssignablePropertyType.ListBox)]
		public MarginStyle MarginStyle
		{
			get { return mMarginStyle; }
			set { mMarginStyle = value; }
		}


		[AssignableProperty(typeof(ResourceHelper), "strTextBehaviour", AssignablePropertyType.ListBox)]
		public TextBehavior TextBehavior
		{
			get { return mTextBehavior; }
			set { mTextBehavior = value; }
		}


		[AssignableProperty(typeof(ResourceHelper), "strDecimalPlaces", AssignablePropertyType.ListBox)]
		public int DecimalPlaces
		{
			get { return mDecimalPlaces; }
			set { mDecimalPlaces = value; }
		}


		[AssignableProperty(typeof(ResourceHelper), "strTextProperties", AssignablePropertyType.Out)]
		public TextProperties TextProps
		{
			get { return mTextProps; }
			set { mTextProps = value; }
		}


		[AssignableProperty(typeof(ResourceHelper), "strExtensionLength", AssignablePropertyType.ListBox)]
		public double ExtensionLength
		{
			get { return mExtensionLength; }
			set { mExtensionLength = value; }
		}


		[AssignableProperty(typeof(ResourceHelper), "strLineProperties", AssignablePropertyType.Out)]
		public LineProperties LineProps
		{
			get { return mLineProps; }
			set { mLineProps = value; }
		}


		[AssignableProperty(typeof(ResourceHelper), "strGuideLength", AssignablePropertyType.ListBox)]
		public double GuideLength
		{
			get { return mGuideLength; }
			set { mGuideLength = value; }
		}


		[AssignableProperty(typeof(ResourceHelper), "strGuideOffset", AssignablePropertyType.ListBox)]
		public double GuideOffset
		{
			get { return mGuideOffset; }
			set { mGuideOffset = value; }
		}


		[AssignableProperty(typeof(ResourceHelper), "strGuideLineProperties", AssignablePropertyType.Out)]
		public LineProperties GuideLineProps
		{
			get { return mGuideLineProps; }
			set { mGuideLineProps = value; }
		}


		[AssignableProperty(typeof(ResourceHelper), "strMarginLength", AssignablePropertyType.ListBox)]
		public double MarginLength
		{
			get { return mMarginLength; }
			set { mMarginLength = value; }
		}


		[AssignableProperty(typeof(ResourceHelper), "strMarginLineProperties", AssignablePropertyType.Out)]
		public LineProperties MarginLineProps
		{
			get { return mMarginLineProps; }
			set { mMarginLineProps = value; }
		}

		public LineProperties SectionGuideLineProps
		{
			get { return mSectionGuideLineProps; }
			set { mSectionGuideLineProps = value; }
		}


		[AssignableProperty(typeof(ResourceHelper), "strHeightFillProperties", AssignablePropertyType.Out)]
		public FillProperties HeightFillProps
		{
			get { return mHeightFillProps; }
			set { mHeightFillProps = value; }
		}


		[AssignableProperty(typeof(ResourceHelper), "strSuperscriptLastPlace", AssignablePropertyType.ListBox)]
		public bool SuperscriptLastPlace
		{
			get { return mSuperscriptLastPlace; }
			set { mSuperscriptLastPlace = value; }
		}


		[AssignableProperty(typeof(ResourceHelper), "strRoundLastPlace05", AssignablePropertyType.ListBox)]
		public bool RoundLastPlace05
		{
			get { return mRoundLastPlace05; }
			set { mRoundLastPlace05 = value; }
		}


		[AssignableProperty(typeof(ResourceHelper), "strConformDIN1356", AssignablePropertyType.ListBox)]
		public bool ConformDIN1356
		{
			get { return mConformDIN1356; }
			set { mConformDIN1356 = value; }
		}


		[AssignableProperty(typeof(ResourceHelper), "strMeasureFlags", AssignablePropertyType.ListBox)]
		public MeasureFlags MeasureFlags
		{
			get { return mMeasureFlags; }
			set { mMeasureFlags = value; }
		}


		/// <summary>
		/// Exposes mMeasureSystem, the byte ID of a presentation description that GetFormatedText
		/// applies when UseGlobalUnit is off.
		/// </summary>
		[AssignableProperty(typeof(ResourceHelper), "strMeasureUnit", AssignablePropertyType.ListBox)]
		public byte MeasureUnit
		{
			get { return mMeasureSystem; }
			set { mMeasureSystem = value; }
		}


		/// <summary>
		/// Overwritten by each GetFormatedText call: null, or a modifier that superscripts the
		/// label's last character.
		/// </summary>
		public V2DTextModifier TextModifier
		{
			get { return mTextModifier; }
			set { mTextModifier = value; }
		}


		/// <summary>
		/// This and the flag properties below each set or clear one bit and leave the others
		/// unchanged; clearing ShowMeasureUnit on MeterAndCentimeter|ShowMeasureUnit leaves
		/// MeterAndCentimeter.
		/// </summary>
		public bool ShowMeasureUnit
		{
			get { return (mMeasureFlags & MeasureFlags.ShowMeasureUnit) == MeasureFlags.ShowMeasureUnit; }
			set
			{
				if (value == true)
				{
					mMeasureFlags |= MeasureFlags.ShowMeasureUnit;
				}
				else
				{
					mMeasureFlags &= ~MeasureFlags.ShowMeasureUnit;
				}
			}
		}


		public bool MeterAndCentimeter
		{
			get { return (mMeasureFlags & MeasureFlags.MeterAndCentimeter) == MeasureFlags.MeterAndCentimeter; }
			set
			{
				if (value == true)
				{
					mMeasureFlags |= MeasureFlags.MeterAndCentimeter;
				}
				else
				{
					mMeasureFlags &= ~MeasureFlags.MeterAndCentimeter;
				}
			}
		}


		public bool UseGlobalUnit
		{
			get { return (mMeasureFlags & MeasureFlags.UseGlobalUnit) == MeasureFlags.UseGlobalUnit; }
			set
			{
				if (value == true)
				{
					mMeasureFlags |= MeasureFlags.UseGlobalUnit;
				}
				else
				{
					mMeasureFlags &= ~MeasureFlags.UseGlobalUnit;
				}
			}
		}


		public bool UseGuideOffset
		{
			get { return (mMeasureFlags & MeasureFlags.UseGuideOffset) == MeasureFlags.UseGuideOffset; }
			set
			{
				if (value == true)
				{
					mMeasureFlags |= MeasureFlags.UseGuideOffset;
				}
				else
				{
					mMeasureFlags &= ~MeasureFlags.UseGuideOffset;
				}
			}
		}


		public bool FillMarginSymbol
		{
			get { return (mMeasureFlags & MeasureFlags.FillMarginSymbol) == MeasureFlags.FillMarginSymbol; }
			set
			{
				if (value == true)
				{
					mMeasureFlags |= MeasureFlags.FillMarginSymbol;
				}
				else
				{
					mMeasureFlags &= ~MeasureFlags.FillMarginSymbol;
				}
			}
		}


		/// <summary>
		/// Derived from the margin style; true only for Vertical and Circle margins.
		/// </summary>
		public bool UseExtensionLength
		{
			get { return mMarginStyle == MarginStyle.Vertical || mMarginStyle == MarginStyle.Circle; }
		}



		/// <summary>
		/// Null throws, copying onto itself does nothing, and a destination of another type throws;
		/// otherwise the private overload copies every value except the text modifier.
		/// </summary>
		public override void CopyValuesTo(CyDialogData destination)
		{
			if (ReferenceEquals(destination, null))
			{
				throw new BaseArgumentNullException("destination");
			}
			if (ReferenceEquals(destination, this))
			{
				return;
			}


			MeasureProperties mp = destination as MeasureProperties;


			if (mp == null)
			{
				throw new BaseArgumentException("Parameter 'destination' is not of type 'MeasureProperties'!");
			}
			CopyValuesTo(mp);
		}



		#region ICyDialogPageProvider Members

		/// <summary>
		/// Returns false for null args without raising either event. Otherwise it raises the adding
		/// event, appends the general page and then the type-specific page, raises the added event
		/// and returns true.
		/// </summary>
		public bool AddDialogPages(CyDialogPageArgs args)
		{
			if (args == null)
			{
				return false;
			}


			AddDialogPagesEventArgs e = new AddDialogPagesEventArgs(args);
			FireAddingDialogPages(e);
			

			MeasurePropertyPage mpp = new MeasurePropertyPage();

			mpp.SetDataReference(this);
			
			mpp.TreeImage = ResourceHelper.LoadBitmap("imgMeasurePropertyPage16");
			mpp.ListImage = ResourceHelper.LoadBitmap("imgMeasurePropertyPage32");


			CyUserDialogPage dp;
			// Both height types get the height page; every other type gets the details page.
			if (mMeasureType == MeasureType.Height1 || mMeasureType == MeasureType.Height2)
			{
				dp = new MeasureHeightPage();
			}
			else
			{
				dp = new MeasureDetailsPage();
			}
			dp.SetDataReference(this);

			
			dp.TreeImage = ResourceHelper.LoadBitmap("imgMeasureDetailsPage16");
			dp.ListImage = ResourceHelper.LoadBitmap("imgMeasureDetailsPage32");
			
			// Pages go under the parent node when one is given, otherwise at the top level of the
			// container.
			if (args.ParentPageNode != null)
			{
				args.ParentPageNode.PageNodes.Add(mpp);
				args.ParentPageNode.PageNodes.Add(dp);
			}
			else
			{
				args.PageContainer.PageNodes.Add(mpp);
				args.PageContainer.PageNodes.Add(dp);
			}

			FireAddedDialogPages(e);

			return true;
		}

		#endregion



		#region ICyDialogDefaultsProvider Members

		/// <summary>
		/// Loads every setting from the event's configuration category; a missing option or a null
		/// value falls back to a fixed default. A stored value of another type makes its unboxing
		/// cast throw. Returns false only when there is no category.
		/// </summary>
		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory cat = eventArgs.ConfigCategory;
			if (cat == null)
			{
				return false;
			}


			CyConfigOption co = cat.Options["MeasureType"];
			if (co != null && co.Value != null)
			{
				mMeasureType = (MeasureType)co.Value;
			}
			else
			{
				// This fallback is Single whatever type the instance was built with, unlike the
				// constructor.
				mMeasureType = MeasureType.Single;
			}


			co = cat.Options["MarginStyle"];
			if (co != null && co.Value != null)
			{
				mMarginStyle = (MarginStyle)co.Value;
			}
			else
			{
				mMarginStyle = MarginStyle.Slash;
			}


			co = cat.Options["TextBehavior"];
			if (co != null && co.Value != null)
			{
				mTextBehavior = (TextBehavior)co.Value;
			}
			else
			{
				mTextBehavior = TextBehavior.Top;
			}


			co = cat.Options["DecimalPlaces"];
			if (co != null && co.Value != null)
			{
				mDecimalPlaces = (int)co.Value;
			}
			else
			{
				mDecimalPlaces = 2;
			}


			mTextProps.ReadDefaults(eventArgs);


			co = cat.Options["ExtensionLength"];
			if (co != null && co.Value != null)
			{
				mExtensionLength = (double)co.Value;
			}
			else
			{
				mExtensionLength = 0.15;
			}


			// The four LineProperties objects share one category; PrefixIndex 0 to 3 keeps their
			// keys apart and must match the indices in WriteDefaults.
			eventArgs.PrefixIndex = 0;
			if (!mLineProps.ReadDefaults(eventArgs))
			{
				mLineProps.LineColor = Color.Black;
				mLineProps.PenStyle = PenStyle.Solid;
				mLineProps.LineStyle = LineStyle.Solid;
				mLineProps.Width = 0.25f;
			}


			mGuideLength = cat.GetValue<double>("GuideLength", DefaultGuideLength);
			eventArgs.PrefixIndex = 1;
			if (!mGuideLineProps.ReadDefaults(eventArgs))
			{
				mGuideLineProps.LineColor = Color.Black;
				mGuideLineProps.PenStyle = PenStyle.Solid;
				mGuideLineProps.LineStyle = LineStyle.Solid;
				mGuideLineProps.Width = 0.25f;
			}


			mMarginLength = cat.GetValue<double>("MarginLength", DefaultMarginLength);
			eventArgs.PrefixIndex = 2;
			if (!mMarginLineProps.ReadDefaults(eventArgs))
			{
				mMarginLineProps.LineColor = Color.Black;
				mMarginLineProps.PenStyle = PenStyle.Solid;
				mMarginLineProps.LineStyle = LineStyle.Solid;
				mMarginLineProps.Width = 0.25f;
			}


			co = cat.Options["SuperscriptLastPlace"];
			if (co != null && co.Value != null)
			{
				mSuperscriptLastPlace = (bool)co.Value;
			}
			else
			{
				mSuperscriptLastPlace = false;
			}


			co = cat.Options["RoundLastPlace0/5"];
			if (co != null && co.Value != null)
			{
				mRoundLastPlace05 = (bool)co.Value;
			}
			else
			{
				mRoundLastPlace05 = false;
			}


			co = cat.Options["ConformDIN1356"];
			if (co != null && co.Value != null)
			{
				mConformDIN1356 = (bool)co.Value;
			}
			else
			{
				mConformDIN1356 = true;
			}


			co = cat.Options["MeasureUnit"];
			if (co != null && co.Value != null)
			{
				mMeasureSystem = (byte)co.Value;
			}
			else
			{
				// Falls back to the default description of Units[1], not to the presentation
				// description the constructor uses.
				mMeasureSystem = (byte)GlobalConfig.Units[1].DefaultDescription.ID;
			}


			co = cat.Options["MeasureFlags"];
			if (co != null && co.Value != null)
			{
				mMeasureFlags = (MeasureFlags)co.Value;
			}
			else
			{
				mMeasureFlags = MeasureFlags.MeterAndCentimeter;
			}


			eventArgs.PrefixIndex = 3;
			if (!mSectionGuideLineProps.ReadDefaults(eventArgs))
			{
				mSectionGuideLineProps.LineColor = Color.Black;
				mSectionGuideLineProps.LineStyle = LineStyle.Solid;
				mSectionGuideLineProps.PenStyle = PenStyle.Solid;
				mSectionGuideLineProps.Width = 0.25f;
			}


			// The fill uses -1 as its prefix index. Its fallback is no fill for every measure
			// type, including Height2.
			eventArgs.PrefixIndex = -1;
			if (!mHeightFillProps.ReadDefaults(eventArgs))
			{
				mHeightFillProps.FillStyle = FillStyle.None;
				mHeightFillProps.FillColor = Color.Black;
				mHeightFillProps.BackColor = Color.White;
				mHeightFillProps.HatchStyle = HatchStyle.BackwardDiagonal;
			}


			mGuideOffset = cat.GetValue<double>("GuideOffset", DefaultGuideOffset);


			return true;
		}


		/// <summary>
		/// Writes the same keys and prefix indices that ReadDefaults reads, skipping any option
		/// lookup that returns null. Returns the result of persisting the configuration; the text
		/// and line sub-objects' own results are not checked.
		/// </summary>
		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory cat = eventArgs.ConfigCategory;
			if (cat == null)
			{
				return false;
			}


			CyConfigOption co = cat.Options["MeasureType", true];
			if (co != null)
			{
				co.Value = mMeasureType;
			}


			co = cat.Options["MarginStyle", true];
			if (co != null)
			{
				co.Value = mMarginStyle;
			}


			co = cat.Options["TextBehavior", true];
			if (co != null)
			{
				co.Value = mTextBehavior;
			}


			co = cat.Options["DecimalPlaces", true];
			if (co != null)
			{
				co.Value = mDecimalPlaces;
			}


			mTextProps.WriteDefaults(eventArgs);


			co = cat.Options["ExtensionLength", true];
			if (co != null)
			{
				co.Value = mExtensionLength;
			}

			
			eventArgs.PrefixIndex = 0;
			mLineProps.WriteDefaults(eventArgs);

			cat.SetValue("GuideLength", mGuideLength);
			eventArgs.PrefixIndex = 1;
			mGuideLineProps.WriteDefaults(eventArgs);

			cat.SetValue("MarginLength", mMarginLength);
			eventArgs.PrefixIndex = 2;
			mMarginLineProps.WriteDefaults(eventArgs);

			
			co = cat.Options["SuperscriptLastPlace", true];
			if (co != null)
			{
				co.Value = mSuperscriptLastPlace;
			}


			co = cat.Options["RoundLastPlace0/5", true];
			if (co != null)
			{
				co.Value = mRoundLastPlace05;
			}


			co = cat.Options["ConformDIN1356", true];
			if (co != null)
			{
				co.Value = mConformDIN1356;
			}


			co = cat.Options["MeasureUnit", true];
			if (co != null)
			{
				co.Value = mMeasureSystem;
			}


			co = cat.Options["MeasureFlags", true];
			if (co != null)
			{
				co.Value = mMeasureFlags;
			}


			eventArgs.PrefixIndex = 3;
			mSectionGuideLineProps.WriteDefaults(eventArgs);


			eventArgs.PrefixIndex = -1;
			mHeightFillProps.WriteDefaults(eventArgs);

			cat.SetValue("GuideOffset", mGuideOffset);
			
			return cat.Configuration.PersistChanges();
		}

		#endregion



		/// <summary>
		/// Deep-copies through the copy constructor, so the clone owns new sub-objects and a copy
		/// of the text modifier.
		/// </summary>
		public override object Clone()
		{
			return new MeasureProperties(this);
		}	


		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Set before the base call, presumably so the base writes version 3 alongside these
			// values.
			DataVersion = 3;
			
			base.GetObjectData(info,context);

			info.AddValue("MeasureType", mMeasureType);
			info.AddValue("MarginStyle", mMarginStyle);
			info.AddValue("TextBehavior", mTextBehavior);
			info.AddValue("DecimalPlaces", mDecimalPlaces);

			info.AddValue("TextProps", mTextProps);

			info.AddValue("ExtensionLength", mExtensionLength);

			info.AddValue("LineProps", mLineProps);

			info.AddValue("GuideLength", mGuideLength);

			info.AddValue("GuideLineProps", mGuideLineProps);
			
			info.AddValue("MarginLength", mMarginLength);

			info.AddValue("MarginLineProps", mMarginLineProps);

			// Written as true; the deserialization constructor here never reads it back.
			info.AddValue("TextPosAuto", true);

			info.AddValue("SectionGuideLineProps", mSectionGuideLineProps);

			info.AddValue("HeightFillProps", mHeightFillProps);


			info.AddValue("SuperscriptLastPlace", mSuperscriptLastPlace);
			info.AddValue("RoundLastPlace05", mRoundLastPlace05);

			info.AddValue("ConformDIN1356", mConformDIN1356);
			info.AddValue("MeasureUnit", mMeasureSystem);
			info.AddValue("MeasureFlags", mMeasureFlags);
			info.AddValue("TextModifier", mTextModifier);

			info.AddValue("guideOffset", mGuideOffset);
		}


		/// <summary>
		/// Clones Units[1] from application settings and, unless UseGlobalUnit is set, switches its
		/// presentation to mMeasureSystem. It then builds the label from the converted value v and
		/// the unit token t. With DIN 1356 on, mm, cm and m get custom formats and other tokens use
		/// the unit's own formatting. Otherwise imperial units use their own formatting, and the
		/// rest are rounded to mDecimalPlaces with optional 0/5 rounding and superscripting.
		/// </summary>
		public string GetFormatedText(double defaultValue)
		{
			Unit unit = (Unit)Application.Settings.Unit.Units[1].Clone();
			if (!UseGlobalUnit)
			{
				unit.SetPresentationDescription(mMeasureSystem);
			}

			double v = unit.GetPresentationValue(defaultValue);
			string t = unit.PresentationDescription.Token;
			bool height = mMeasureType == MeasureType.Height1 || mMeasureType == MeasureType.Height2;
			// Cleared up front; only the superscript branches below set a new modifier.
			mTextModifier = null;
			string text = "";


			if (mConformDIN1356 && unit.PresentationDescription != null)
			{
				double vr;


				// Rounds to one decimal and then to a whole millimetre, halves upward; for
				// example, 12.7 gives floor(13.2) = 13. A height adds ± at zero or + when
				// positive; a negative value carries its own minus.
				if (t == "mm")
				{
					vr = Util.Round(v, 1);
					vr = System.Math.Floor(vr + 0.5);

					if (height)
					{
						int vi = (int)vr;

						if (vi == 0)
						{
							text += PlusMinus;
						}
						else if (vi > 0)
						{
							text += '+';
						}
					}

					text += string.Format("{0:G}", (int)vr);
				}
				else if (t == "cm")
				{
					// Whole centimetres print without decimals, for example 12.0 as "12"; other
					// values print with one decimal in the current culture, for example "12.3".
					// Only the whole-number case can get ±.
					vr = Util.Round(v, 1);

					if (Util.NearZero(vr - System.Math.Truncate(vr)))
					{
						if (height)
						{
							if (Util.NearZero(vr))
							{
								text += PlusMinus;
							}
							else if (0.0 < vr)
							{
								text += '+';
							}
						}

						text += string.Format("{0:G}", (int)vr);
					}
					else
					{
						if (height)
						{
							if (0.0 < vr)
							{
								text += '+';
							}
						}

						text += string.Format("{0:F1}", vr);
					}
				}
				else if (t == "m")
				{
					if ((MeasureFlags & MeasureFlags.MeterAndCentimeter) == MeasureFlags.MeterAndCentimeter)
					{
						bool five = false;
						// Below one metre, values that are not heights print in whole centimetres.
						// For example, v = 0.876 gives 87.6 cm, truncated to 87, with remainder
						// 0.6. That lies in [0.25, 0.75), so a superscript 5 follows: "875". A
						// remainder of 0.75 or more rounds up to 88 instead.
						if (Util.Abs(v) < 1.0 && !height)
						{
							vr = Util.Round(v, 3) * 100.0;
							int vi = (int)System.Math.Truncate(vr);
							double dummy = Util.Round(System.Math.Abs(v * 100.0 - System.Math.Truncate(vr)), 2);
							if (dummy >= 0.25 && dummy < 0.75)
							{
								five = true;
							}
							else if (dummy >= 0.75)
							{
								vi += 1;
							}

							text += string.Format("{0:G}", vi);
						}
						else
						{
							// Truncates to whole centimetres and judges the rest in hundredths.
							// For example, 1.234 gives 1.23 with a remainder of 0.4, so a 5
							// follows ("1.235"); 1.238 has a remainder of 0.8, so it rounds up to
							// "1.24".
							double e = System.Math.Pow(10.0, 2.0);
							vr = System.Math.Truncate(v * e) / e;
							double dummy = v - vr;
							dummy *= e;
							dummy = Util.Round(System.Math.Abs(dummy), 2);
							if (dummy >= 0.25 && dummy < 0.75)
							{
								five = true;
							}
							else if (dummy >= 0.75)
							{
								vr += 0.01;
							}


							if (height)
							{
								if (Util.NearZero(vr))
								{
									text += PlusMinus;
								}
								else if (0.0 < vr)
								{
									text += '+';
								}
							}


							text += string.Format("{0:F2}", vr);
						}

						
						// The 5 is the last character, so the modifier superscripts that index.
						if (five)
						{
							text += '5';
							int li = text.Length - 1;
							mTextModifier = new V2DTextModifier();
							mTextModifier.AddModification(li, V2DTextModificationType.Superscript);
						}
					}
				}
				else
				{
					text = unit.FormatValue(defaultValue, false);
				}
			}
			else
			{
				if (unit.ShouldBeFormattedImperial)
				{
					text = unit.FormatValue(defaultValue, false);
				}
				else
				{
					double vRnd = Util.Round(v, mDecimalPlaces);

					// Truncates to one place fewer and adds a half or a whole step of that place.
					// With two places, 3.14 gives exp 10, 3.1 and remainder 0.4, so it prints
					// "3.15"; 3.18 has a remainder of 0.8 and prints "3.20".
					if (mRoundLastPlace05)
					{
						double exp = System.Math.Pow(10.0, (double)mDecimalPlaces - 1.0);
						vRnd = System.Math.Truncate(v * exp) / exp;
						double dummy = v - vRnd;
						dummy *= exp;
						dummy = Util.Round(System.Math.Abs(dummy), 2);
						if (dummy >= 0.25 && dummy < 0.75)
						{
							vRnd += (0.5 / exp);
						}
						else if (dummy >= 0.75)
						{
							vRnd += (1.0 / exp);
						}
					}

					// Builds a format string such as "{0:F2}" from the place count; the doubled
					// braces produce literal braces.
					string formatter = string.Format("{{0:F{0}}}", mDecimalPlaces);
					text = string.Format(formatter, vRnd);

					// Superscripts whatever character is last in the formatted number.
					if (mSuperscriptLastPlace)
					{
						int li = text.Length - 1;
						mTextModifier = new V2DTextModifier();
						mTextModifier.AddModification(li, V2DTextModificationType.Superscript);
					}
				}
			}
			

			if (ShowMeasureUnit)
			{
				// Below one metre the metre-and-centimetre format printed centimetres for values
				// that are not heights, so the token shown must be "cm".
				if (t == "m" && mConformDIN1356 &&
					MeterAndCentimeter && Util.Abs(v) < 1.0 && !height)
				{
					t = "cm";
				}

				// With a modifier, the token is joined without a space (for example "1.235m");
				// otherwise it is joined with a space ("12 mm").
				if (mTextModifier != null)
				{
					text = text + t;
				}
				else
				{
					text = text + " " + t;
				}
			}

			return text;
		}


		/// <summary>
		/// Copies values into the destination's existing sub-objects, so those must already exist,
		/// as the copy constructor ensures. The text modifier is not copied here.
		/// </summary>
		private void CopyValuesTo(MeasureProperties dest)
		{
			dest.mMeasureType = mMeasureType;
			dest.mMarginStyle = mMarginStyle;
			dest.mTextBehavior = mTextBehavior;
			dest.mDecimalPlaces = mDecimalPlaces;

			mTextProps.CopyValuesTo(dest.mTextProps);

			dest.mExtensionLength = mExtensionLength;

			mLineProps.CopyValuesTo(dest.mLineProps);

			dest.mGuideLength = mGuideLength;

			mGuideLineProps.CopyValuesTo(dest.mGuideLineProps);

			dest.mMarginLength = mMarginLength;

			mMarginLineProps.CopyValuesTo(dest.mMarginLineProps);

			dest.mRoundLastPlace05 = mRoundLastPlace05;
			dest.mSuperscriptLastPlace = mSuperscriptLastPlace;

			dest.mConformDIN1356 = mConformDIN1356;
			dest.mMeasureSystem = mMeasureSystem;
			dest.mMeasureFlags = mMeasureFlags;

			mSectionGuideLineProps.CopyValuesTo(dest.mSectionGuideLineProps);

			mHeightFillProps.CopyValuesTo(dest.mHeightFillProps);

			dest.mGuideOffset = mGuideOffset;
		}



		#region Attributes
		private MeasureType mMeasureType;
		private MarginStyle mMarginStyle;
		private TextBehavior mTextBehavior;
		private int mDecimalPlaces;
		private TextProperties mTextProps;
		private double mExtensionLength;
		private LineProperties mLineProps;
		private double mGuideLength;
		private LineProperties mGuideLineProps;
		private double mMarginLength;
		private LineProperties mMarginLineProps;

		private bool mRoundLastPlace05;
		private bool mSuperscriptLastPlace;


		private bool mConformDIN1356;
		private MeasureFlags mMeasureFlags;
		/// <summary>
		/// The byte ID of the presentation description, exposed as MeasureUnit and stored under the
		/// key "MeasureUnit".
		/// </summary>
		private byte mMeasureSystem;
		/// <summary>
		/// Set by GetFormatedText; it is also copied by the copy constructor and serialized.
		/// </summary>
		private V2DTextModifier mTextModifier;

		private LineProperties mSectionGuideLineProps;
		private FillProperties mHeightFillProps;

		/// <summary>
		/// 0.0 rather than DefaultGuideOffset when loaded from data older than version 3.
		/// </summary>
		private double mGuideOffset;
		#endregion
	}
}
