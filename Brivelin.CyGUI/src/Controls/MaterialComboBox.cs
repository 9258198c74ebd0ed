/*
 * Provides owner-drawn combo boxes and a designer type converter. MaterialComboBox lists
 * MaterialComboBoxItem entries. Each item builds a thumbnail from its material using its parent's
 * PreviewParams and caches it on the material's Tag so other items can reuse it. The box then
 * sizes and paints each row from that thumbnail. LinearGradientModeComboBox fills its list with
 * localized names of the gradient modes and maps the selected index back to the enum, while
 * OptionalIntConverter turns text into an int, using -1 for "none".
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using CyUtil = Brivelin.PrilaZo;

namespace Brivelin.CyGUI.Controls
{
	[ToolboxItem( true )]
	public class MaterialComboBox : ComboBox
	{
		private const int TopOffset = 2;
		private const int LeftOffset = 2;
		/// <summary>
		/// These settings are passed to UpdatePreview when an item is created with this box as
		/// parent and whenever that item's material changes.
		/// </summary>
		private MaterialComboBoxPreviewParams previewParams = new MaterialComboBoxPreviewParams( false, 48, 48 );

		public MaterialComboBox()
		{
			InitializeComponent();
		}


		/// <summary>
		/// Runs per item because InitializeComponent sets OwnerDrawVariable. A row with a
		/// 48-pixel-high image becomes 52 pixels tall, and other rows keep the base height.
		/// </summary>
		protected override void OnMeasureItem( MeasureItemEventArgs e )
		{
			base.OnMeasureItem( e );


			MaterialComboBoxItem item = null;
			// Rejects out-of-range indices such as -1. The "as" cast leaves item null for entries
			// that are not MaterialComboBoxItem, so those rows get no custom sizing.
			if( e.Index >= 0 && e.Index < this.Items.Count )
			{
				item = this.Items[ e.Index ] as MaterialComboBoxItem;
			}


			if ( item != null && item.Image != null )
				e.ItemHeight = 4 + item.Image.Height;
		}


		protected override void OnDrawItem( DrawItemEventArgs e )
		{
			e.DrawBackground();


			MaterialComboBoxItem item = null;
			if( e.Index >= 0 && e.Index < this.Items.Count )
			{
				item = this.Items[ e.Index ] as MaterialComboBoxItem;
			}


			// Rows holding other kinds of entries get only their background and whatever DrawItem
			// handlers paint.
			if ( item != null )
			{
				//draw preview, if available
				Rectangle boxRect;
				{
					Rectangle r = e.Bounds;

					boxRect = new Rectangle( r.Location, e.Bounds.Size );
				}

				// The image is drawn only when the row is tall enough for it. Otherwise the text
				// alone is drawn at the row's origin.
				if( item.Image != null && boxRect.Height >= item.Image.Height )
				{
					boxRect.Offset( LeftOffset, TopOffset );
					e.Graphics.DrawImageUnscaled(((MaterialComboBoxItem)this.Items[e.Index]).Image, boxRect);


					SizeF measuredSize = e.Graphics.MeasureString(((MaterialComboBoxItem)this.Items[e.Index]).Text, e.Font);
					// Centres the text against the image. For example, a 48-pixel image with
					// 16-pixel text gives 24 - 8 = 16, so with the earlier 2-pixel offset the text
					// top sits 18 pixels below the row top.
					int vertOffset = (int)(0.5f * ((MaterialComboBoxItem)this.Items[e.Index]).Image.Height - 0.5f * measuredSize.Height);
					// Moves the text past the image plus a 2-pixel gap, so a 48-wide image puts
					// the text 52 pixels from the row's left edge.
					boxRect.Offset(((MaterialComboBoxItem)this.Items[e.Index]).Image.Width + LeftOffset, vertOffset);


					using ( Brush m = new SolidBrush( e.ForeColor ) )
					{
						e.Graphics.DrawString(((MaterialComboBoxItem)this.Items[e.Index]).Text, e.Font, m, boxRect );
					}
				}
				else
				{
					using ( Brush m = new SolidBrush( e.ForeColor ) )
					{
						e.Graphics.DrawString(((MaterialComboBoxItem)this.Items[e.Index]).Text, e.Font, m, boxRect );
					}
				}
			}

			// Raises the DrawItem event after the custom painting, so handlers draw on top of it.
			base.OnDrawItem( e );
		}


		public MaterialComboBoxPreviewParams PreviewParams
		{
			get
			{
				return this.previewParams;
			}
			set
			{
				this.previewParams = value;
			}
		}


		/// <summary>
		/// ApplyResources runs after the hard-coded settings, so values stored in the resources can
		/// replace them.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MaterialComboBox));
			this.SuspendLayout();
			//			
			// MaterialComboBox
			//			
			this.DrawMode = DrawMode.OwnerDrawVariable;
			this.DropDownHeight = 274;
			this.DropDownStyle = ComboBoxStyle.DropDownList;
			this.DropDownWidth = 180;
			resources.ApplyResources(this, "$this");
			this.ResumeLayout( false );
		}



	}




	#region MaterialComboBoxItem class

	/// <summary>
	/// An item made with the parameterless constructor has no parent, so setting Material never
	/// builds a preview and Image stays null.
	/// </summary>
	public class MaterialComboBoxItem
	{
		private readonly MaterialComboBox parent;

		private Brivelin.CyVisu.Public.IMaterial material = null;
		private string text = null;
		private System.Drawing.Image image = null;
		private object tag = null;


		public MaterialComboBoxItem()
		{
		}


		public MaterialComboBoxItem( MaterialComboBox parent, string text, Brivelin.CyVisu.Public.IMaterial material )
		{
			this.parent = parent;
			this.text = text;
			this.material = material;
			// The parent must not be null here, because its PreviewParams are read at once.
			UpdatePreview( parent.PreviewParams );
		}



		public string Text
		{
			get
			{
				return text;
			}
			set
			{
				text = value;
			}
		}


		public Brivelin.CyVisu.Public.IMaterial Material
		{
			get
			{
				return material;
			}
			set
			{
				if ( ! ReferenceEquals( material, value ) )
				{
					// A picture still cached on the previous material may be shared by other items,
					// so it is only released here, not disposed.
					if ( material != null && ReferenceEquals( material.Tag, image ) )
						image = null;
					material = value;

					if ( parent != null )
					{
						UpdatePreview( parent.PreviewParams );
					}
				}
			}
		}


		public System.Drawing.Image Image
		{
			get
			{
				return image;
			}
		}


		public object Tag
		{
			get { return tag; }
			set { tag = value; }
		}



		/// <summary>
		/// A material whose Tag already holds an Image reuses it. Otherwise a preview is rendered
		/// in 3D or painted flat, then stored in Tag for later items with the same material.
		/// </summary>
		private void UpdatePreview( MaterialComboBoxPreviewParams @params)
		{
			//delete existing thumbnail
			if ( image != null )
			{
				image.Dispose();
				image = null;
			}


			if ( material != null )
			{
				image = material.Tag as Image;


				if ( image == null )
				{
					if ( @params.Preview3D )
					{
						image = CyVisu.Public.SceneManager.CreatePreviewForMaterial( material, @params.PreviewWidth, @params.PreviewHeight, Brivelin.Preview.AntialiasMode.Multisample4x );
					}
					else
					{
						//create bitmap
						image = new System.Drawing.Bitmap( @params.PreviewWidth, @params.PreviewHeight );


						using ( System.Drawing.Graphics g = Graphics.FromImage( image ) )
						{

							//base texture
							if ( material.HasTexture )
							{
								using ( var tex = material.BaseTexture.CreateBitmap() )
								{
									// The texture is stretched to the full preview size whatever
									// its own dimensions.
									g.DrawImage( tex, 0, 0, @params.PreviewWidth, @params.PreviewHeight );
								}
							}
							else
							{
								//base color
								using ( SolidBrush sb = new SolidBrush( material.GetBaseColor() ) )
								{
									g.FillRectangle( sb, 0, 0, @params.PreviewWidth, @params.PreviewHeight );
								}
							}


							g.Flush();
						}
					}


					material.Tag = image;
				}
			}
		}
	}
	#endregion


	#region LinearGradientModeComboBox class


	[System.Drawing.ToolboxBitmapAttribute( typeof( LinearGradientModeComboBox ), "Brivelin.CyGUI.Controls.LinearGradientModeComboBox.bmp" )]
	[ToolboxItem( true )]
	public class LinearGradientModeComboBox : System.Windows.Forms.ComboBox, System.ComponentModel.ISupportInitialize
	{
		public LinearGradientModeComboBox()
		{
			this.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		}


		/// <summary>
		/// The designer calls this pair around property setup. The list is cleared here and rebuilt
		/// from the enum in EndInit.
		/// </summary>
		public void BeginInit()
		{
			this.Items.Clear();
		}


		public void EndInit()
		{
			LoadListItems();
		}



		private void LoadListItems()
		{
			Array items = Enum.GetValues( typeof( System.Drawing.Drawing2D.LinearGradientMode ) );
			foreach ( object curValue in items )
			{
				// Looks up resource keys built from the enum names, for example "strHorizontal".
				this.Items.Add( CyUtil.ResourceHelper.GetString( string.Format( "str{0}", ((System.Drawing.Drawing2D.LinearGradientMode)curValue).ToString() ) ) );
			}
		}


		[System.ComponentModel.DefaultValueAttribute( typeof( System.Drawing.Drawing2D.LinearGradientMode ), "BackwardDiagonal" ), System.ComponentModel.Browsable( false ), System.ComponentModel.Description( "Retrieves the currently selected LinearGradientMode." )]
		public System.Drawing.Drawing2D.LinearGradientMode SelectedLinearGradientMode
		{
			get
			{
				// With no selection this returns BackwardDiagonal, matching the DefaultValue
				// attribute.
				if ( this.SelectedIndex < 0 || this.SelectedIndex >= this.Items.Count )
					return System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal;

				// Enum.GetValues returns the modes sorted by value (0 to 3), so each list position
				// equals the mode's numeric value and the index can be cast directly.
				return (System.Drawing.Drawing2D.LinearGradientMode)this.SelectedIndex;
			}

			set
			{
				if ( this.SelectedIndex != (int)value )
				{
					this.SelectedIndex = (int)value;
				}
			}
		}


		/// <summary>
		/// Hidden from serialization so the designer does not write the list out. EndInit rebuilds
		/// it instead.
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		public new System.Windows.Forms.ComboBox.ObjectCollection Items
		{
			get
			{
				return base.Items;
			}
		}
	}

	#endregion
}

namespace Converters
{
	internal class OptionalIntConverter : System.ComponentModel.TypeConverter
	{
		public override bool CanConvertFrom( System.ComponentModel.ITypeDescriptorContext context, Type sourceType )
		{
			if ( sourceType == typeof( string ) )
			{
				return true;
			}

			return base.CanConvertFrom( context, sourceType );
		}

		public override bool CanConvertTo( System.ComponentModel.ITypeDescriptorContext context, Type destinationType )
		{
			if ( destinationType == typeof( string ) )
			{
				return true;
			}
			return base.CanConvertTo( context, destinationType );
		}

		public override object ConvertFrom( System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value )
		{
			if ( value is string )
			{
				int handleIndex = 0;


				string indexAsString = (string)value;
				// An empty string or "(none)" yields -1.
				if ( value != null && indexAsString.Length > 0 && indexAsString != "(none)" )
				{
					try
					{
						// Only text that parses as 0 to 65535 succeeds. For example, "12" gives
						// 12, while "70000", "-3" or "abc" throw and return -1.
						handleIndex = Convert.ToUInt16( indexAsString );
					}
					catch
					{
						return -1;
					}
				}
				else
				{
					return -1;
				}


				return handleIndex;
			}

			return base.ConvertFrom( context, culture, value );
		}

		public override object ConvertTo( System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType )
		{
			if ( destinationType == typeof( string ) && value is int )
			{
				// Every value of -1 or below shows as "(none)", which ConvertFrom turns back into
				// -1.
				if ( (int)value <= -1 )
				{
					return "(none)";
				}

				return value.ToString();
			}

			return base.ConvertTo( context, culture, value, destinationType );
		}
	}
}
