// Copied from jp.co.mivolix.upos.core.v1_11_0002/src/check/CheckScannerHealthDialog.cs (the health-check dialog this core's check scanner service opens, which this core does not hold).
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.IO;

using jp.co.mivolix.upos.core.v1_14_0001m.check.image;
using Microsoft.PointOfService;
using CommonCheckHealthDialog = jp.co.mivolix.upos.core.v1_14_0001T1.CommonCheckHealthDialog;

namespace jp.co.mivolix.upos.core.v1_14_0001m.check
{
	/// <summary>
	/// Health-check dialog that shows the scanned image in place of the result text field.
	/// </summary>
	public class CheckScannerHealthDialog : CommonCheckHealthDialog
	{
		protected Image					m_objImage   = null;
		protected ImageComponentFactory	m_objFactory = null;

		protected PictureBox			m_objPicture = null;

		public CheckScannerHealthDialog(Form owner)
			: base(owner) 
		{
		}
		
		protected override void CreateUI()
		{
			base.CreateUI();
			// Must run after base.CreateUI, because it hides m_textField, which the base class
			// creates.
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			//〔画像表示領域〕ーー
			this.m_objPicture = new PictureBox();
			this.m_objPicture.BorderStyle = BorderStyle.Fixed3D;
			this.m_objPicture.SizeMode = PictureBoxSizeMode.Normal;
			this.m_objPicture.Size = new Size(300,30);
			this.m_objPicture.Location = new Point(5,95);
			
			this.m_textField.Visible = false;

			//ダイアログボックスへの部品追加
			Controls.Add(this.m_objPicture);
		}

		protected override void DestroyUI()
		{
			if(m_objPicture != null)
			{
				Controls.Remove(m_objPicture);
				m_objPicture = null;
			}

			base.DestroyUI();
		}

		public virtual void SetComponentFactory(ImageComponentFactory objFactory)
		{
			m_objFactory = objFactory;
		}
	
		public virtual void SetImageBytes(ImageDataStruct objImageData)
		{
			Bitmap                  img   = null;
			ImageData               objImage = null;
			BaseImageEncoder        objEncoder = null;
			ImageCodec              objCodec = null;
			
			byte[] abyData = objImageData.GetData();
			// SetComponentFactory must be called before this, or m_objFactory is null here.
			objCodec = m_objFactory.CreateImageCodec();
			objImage = new ImageData(objCodec, objImageData);

			// To change the monochrome image into the color image
			objEncoder = objCodec.CreateImageEncoder(1);
			// The image is re-encoded using encoder type 1, then decoded from those bytes for
			// display.
			abyData = objEncoder.Encode(objImage).GetData();
			
			MemoryStream bais = new MemoryStream(abyData);
			img = new Bitmap(bais);
			
			m_objImage = img;

			SetComplete();
			m_objPicture.Image = m_objImage;
		}
	}
}
