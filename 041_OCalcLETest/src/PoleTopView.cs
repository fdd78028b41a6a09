/*
 * A user control that draws a top-down view of a pole from an Analysis. Spans become blue radial
 * lines grouped by bearing, guys become gray lines, and equipment, streetlights and a compass rose
 * are drawn around the centre. Bearings are in radians with 0 pointing up and angles growing
 * clockwise, because each point is placed at (sin·r, −cos·r) and screen y grows downward. Setting
 * SceneToRender rebuilds the four display lists and the zoom. A left click on the centre "+"
 * button rotates all bay and span bearings through the GGE dialog, and a click on a span's "G"
 * button edits that span's length and bearing. After each such edit the lists are rebuilt in the
 * same order the setter uses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using LoadCalc;

namespace OCalcLE_Test
{
	public class PoleTopView : System.Windows.Forms.UserControl
	{
		private const double TwoPI = Math.PI * 2.0;
		/// <summary>
		/// One radial line. cSpanLength holds the longest member distance in inches, and cElements
		/// holds CollectedSpan or CollectedGuy objects.
		/// </summary>
		public class DisplayedSpan
		{
			public double cRealWorldAngle;
			public double cSpanLength;
			public List<object> cElements = new List<object>();
		}

		/// <summary>
		/// For streetlights cCount stays at 1.
		/// </summary>
		public class DisplayedEquip
		{
			public double cRealWorldAngle;
			public bool cIsStreetlight;
			public CollectedEquipment cElement;
			public int cCount = 1;
		}

		/// <summary>
		/// Spans listed here are drawn with the wider cyan pen; this code only clears the list.
		/// </summary>
		public List<DisplayedSpan> cSelectedSpans = new List<DisplayedSpan>();
		public List<DisplayedSpan> cDisplayedSpans = new List<DisplayedSpan>();
		public List<DisplayedSpan> cDisplayedGuys = new List<DisplayedSpan>();
		public List<DisplayedEquip> cDisplayedEquips = new List<DisplayedEquip>();

		public bool cInvertMouseWheel = false;

		/// <summary>
		/// Pixels per inch for spans. cZoomGuy scales the guys separately, and the mouse wheel
		/// changes only cZoom.
		/// </summary>
		private double cZoom = 10;
		private double cZoomGuy = 10;
		private double cRadius = 10;
		/// <summary>
		/// Pixel side of the centre "+" button and of every "G" button; Draw and MouseUp both
		/// derive the same rectangles from it.
		/// </summary>
		private int ggeSize = 24;

		private Analysis cAnalysis;

		private System.ComponentModel.IContainer components = null;

		public delegate void GGE_EventHandler(object pSender, EventArgs pEventArgs);
		public event GGE_EventHandler GGE_Performed;

		public PoleTopView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			MouseWheel += new MouseEventHandler(PoleTopView_MouseWheel);
		}

		private void PoleTopView_MouseWheel(object sender, MouseEventArgs e)
		{
			int delt = e.Delta;
			if (cInvertMouseWheel)
				delt = -delt;
			// A positive delta shrinks the drawing, for example cZoom 8 becomes 6.4;
			// cInvertMouseWheel swaps the direction.
			if (delt > 0)
				cZoom /= 1.25;
			else
				cZoom *= 1.25;
			Invalidate();
		}

		public Analysis SceneToRender
		{
			set
			{
				// A null value is ignored, so the previous scene stays shown.
				if (value != null)
				{
					cAnalysis = value;
					cDisplayedSpans.Clear();
					cDisplayedGuys.Clear();
					cSelectedSpans.Clear();
					cDisplayedEquips.Clear();
					AggregateSpans(cAnalysis);
					AggregateGuys(cAnalysis);
					BuildEquips(cAnalysis);
					ZoomToFit();
					Invalidate();
				}
			}
		}

		private void BuildEquips(Analysis pElement)
		{
			foreach (CollectedEquipment equip in pElement.Equipment)
			{
				DisplayedEquip de = new DisplayedEquip();
				de.cElement = equip;
				// The check is case-insensitive because the key is upper-cased before the "LIGHT"
				// test.
				de.cIsStreetlight = equip.EquipmentTypeKey.ToUpper().Contains("LIGHT");
				de.cRealWorldAngle = equip.BearingRadians();
				if (!de.cIsStreetlight)
					de.cCount = equip.Count;
				cDisplayedEquips.Add(de);
			}
		}

		/// <summary>
		/// Returns the signed difference normalised to [−π, π]; for example first 6.2 and second
		/// 0.1 gives −6.1, which becomes about 0.183.
		/// </summary>
		private double DiffAngles(double firstAngle, double secondAngle)
		{
			double theta = secondAngle - firstAngle;
			while (theta < -Math.PI)
				theta += TwoPI;
			while (theta > Math.PI)
				theta -= TwoPI;
			return theta;
		}

		/// <summary>
		/// Each distance/bearing pair of at least 36 inches joins every radial within 0.01 rad of
		/// its bearing, and the radial's length rises to the longest pair. A span can therefore
		/// appear in several radials, or twice in one radial. Shorter pairs are dropped.
		/// </summary>
		private void AggregateSpans(Analysis pAnalysis)
		{
			foreach (CollectedSpan thisSpan in pAnalysis.Spans)
			{
				foreach (DistanceBearingPair db in thisSpan.DistancesAndBearings)
				{
					bool found = false;
					double dist = db.DistanceInches();
					if (dist < 36)
						continue;
					double bearing = db.BearingRadians();
					foreach (DisplayedSpan radial in cDisplayedSpans)
					{
						if (Math.Abs(DiffAngles(radial.cRealWorldAngle, bearing)) < 0.01)
						{
							radial.cElements.Add(thisSpan);
							found = true;
							if (dist > radial.cSpanLength)
								radial.cSpanLength = dist;
						}
					}
					if (!found)
					{
						DisplayedSpan newRadial = new DisplayedSpan();
						newRadial.cSpanLength = dist;
						newRadial.cRealWorldAngle = bearing;
						newRadial.cElements.Add(thisSpan);
						cDisplayedSpans.Add(newRadial);
					}
				}
			}
		}

		/// <summary>
		/// Works the same way as AggregateSpans, but with one pair per guy and a 12-inch minimum.
		/// </summary>
		private void AggregateGuys(Analysis pAnalysis)
		{
			foreach (CollectedGuy thisGuy in pAnalysis.Guys)
			{
				DistanceBearingPair db = thisGuy.DistanceAndBearing;
				bool found = false;
				double dist = db.DistanceInches();
				if (dist < 12)
					continue;
				double bearing = db.BearingRadians();
				foreach (DisplayedSpan radial in cDisplayedGuys)
				{
					if (Math.Abs(DiffAngles(radial.cRealWorldAngle, bearing)) < 0.01)
					{
						radial.cElements.Add(thisGuy);
						found = true;
						if (dist > radial.cSpanLength)
							radial.cSpanLength = dist;
					}
				}
				if (!found)
				{
					DisplayedSpan newRadial = new DisplayedSpan();
					newRadial.cSpanLength = dist;
					newRadial.cRealWorldAngle = bearing;
					newRadial.cElements.Add(thisGuy);
					cDisplayedGuys.Add(newRadial);
				}
			}
		}

		public void ZoomToFit()
		{
			ZoomToRectangle(ClientRectangle);
		}

		/// <summary>
		/// Span zoom makes the longest span reach half the smaller side, and guy zoom uses twice
		/// the longest guy, so guys reach only a quarter. The halving is integer division: a
		/// 400×300 rectangle with a 1200-inch span gives 150/1200, so cZoom is 0.125. With no spans
		/// or no guys the radius defaults to 10.
		/// </summary>
		public void ZoomToRectangle(Rectangle pRectangle)
		{
			if (cDisplayedSpans.Count > 0)
			{
				cRadius = 0.0;
				foreach (DisplayedSpan radial in cDisplayedSpans)
					if (radial.cSpanLength > cRadius)
						cRadius = radial.cSpanLength;
			}
			else
				cRadius = 10;

			double minDim = Math.Min(pRectangle.Width, pRectangle.Height) / 2;
			cZoom = minDim / cRadius;

			if (cDisplayedGuys.Count > 0)
			{
				cRadius = 0.0;
				foreach (DisplayedSpan radial in cDisplayedGuys)
					if (radial.cSpanLength * 2 > cRadius)
						cRadius = radial.cSpanLength * 2;
			}
			else
				cRadius = 10;

			minDim = Math.Min(pRectangle.Width, pRectangle.Height) / 2;
			cZoomGuy = minDim / cRadius;

		}

		private void SpanAnglesControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Any exception while painting is swallowed, leaving whatever was already drawn.
			try
			{
				e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
				e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
				Draw(e.Graphics, ClientRectangle);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Given an angle and a center point, rotates the given point around the center point
		/// </summary>
		/// <param name="pPoint">Point to be rotated</param>
		/// <param name="pAngle">Angle to rotate the given point (in radians)</param>
		/// <param name="pCenter">Rotation Center point for the given point to be rotated around.</param>
		/// <returns>Returns a PointF which is the original PointF rotated around the pCenter point by the angle passed in.</returns>
		private PointF RotatePoint(PointF pPoint, double pAngle, PointF pCenter)
		{
			double sin = Math.Sin(pAngle);
			double cos = Math.Cos(pAngle);
			double x = pPoint.X, y = pPoint.Y;
			// The net rotation is pAngle − π/2, clockwise on screen, which is why DrawCompassPoint
			// adds π/2 before calling this.
			pPoint.X = (float)(sin * x + cos * y + pCenter.X);
			pPoint.Y = (float)(sin * y - cos * x + pCenter.Y);
			return pPoint;
		}

		private void DrawCompassPoint(Graphics pGraphics, PointF pCenter, Color pColor, double pAngleInDegrees, double pDistFromCenter, double pLength, double pBaseWidth)
		{
			// Draws a translucent triangle (alpha 80) whose base sits pDistFromCenter from the
			// centre and points outward; 0 degrees points up and angles turn clockwise.
			double angle = (pAngleInDegrees * Math.PI) / 180;
			angle += Math.PI / 2;
			PointF[] arrow = new PointF[3];
			arrow[0] = RotatePoint(new PointF((float)-pBaseWidth, (float)-pDistFromCenter), angle, pCenter);
			arrow[1] = RotatePoint(new PointF(0, (float)-(pDistFromCenter + pLength)), angle, pCenter);
			arrow[2] = RotatePoint(new PointF((float)pBaseWidth, (float)-pDistFromCenter), angle, pCenter);
			using (SolidBrush brush = new SolidBrush(Color.FromArgb(80, pColor)))
			{
				pGraphics.FillPolygon(brush, arrow);
			}
		}

		private void DrawCompass(Graphics pGraphics, double pRotationRad, Rectangle pRect)
		{
			// Convert the rotation from Radians to Degrees
			double rotation = (pRotationRad * 180) / Math.PI;

			// Maps a design radius of 600 units onto half the smaller side. The blue arrow marks
			// 0°, coral arrows sit at 45°, 135°, 225° and 315°, red arrows at 90°, 180° and 270°,
			// and gray ticks every 10° from 10° to 350°.
			double scale = Math.Min(pRect.Width, pRect.Height) / 2 / 600.0;
			PointF center = new PointF(pRect.X + pRect.Width / 2, pRect.Y + pRect.Height / 2);

			DrawCompassPoint(pGraphics, center, Color.Blue, rotation, 100 * scale, 410 * scale, 30 * scale);
			for (int i = 45; i < 360; i += 90)
				DrawCompassPoint(pGraphics, center, Color.LightCoral, i + rotation, 180 * scale, 100 * scale, 15 * scale);
			for (int i = 90; i < 360; i += 90)
				DrawCompassPoint(pGraphics, center, Color.Red, i + rotation, 100 * scale, 200 * scale, 20 * scale);
			for (int i = 10; i < 360; i += 10)
				DrawCompassPoint(pGraphics, center, Color.Gray, i + rotation, 400 * scale, 40 * scale, 10 * scale);
		}

		public void Draw(Graphics pGraphics, Rectangle pRectangle)
		{
			// Paint order matters because later shapes cover earlier ones: background, ring, fill,
			// north line, compass, streetlights, equipment, spans with their "G" buttons, guys,
			// and finally the centre "+" button on top.
			try
			{
				using (SolidBrush wipeBrush = new SolidBrush(BackColor))
				{
					pGraphics.FillRectangle(wipeBrush, pRectangle);
				}
				using (Pen borderPen = new Pen(Brushes.Brown, 2F))
				using (Pen spanPen = new Pen(Brushes.Blue, 4F))
				using (Pen guyPen = new Pen(Brushes.Gray, 3F))
				using (Pen selectedPen = new Pen(Brushes.Gray, 4F))
				using (Pen selSpanPen = new Pen(Brushes.Cyan, 6F))
				using (Pen heightPen = new Pen(Brushes.Orange, 1))
				using (Pen radialPen = new Pen(Brushes.LightGray, 4.0F))
				using (Pen flagPen = new Pen(Brushes.Pink, 2F))
				using (SolidBrush fillBrush = new SolidBrush(Color.LightBlue))
				{
					PointF center = new PointF((pRectangle.Left + pRectangle.Right) / 2, (pRectangle.Top + pRectangle.Bottom) / 2);
					// The ring uses 95% of half the smaller side, and the line to flagAtPoint runs
					// from the centre to its top (angle 0).
					double ringRadius = Math.Min(pRectangle.Width, pRectangle.Height) / 2 * 0.95;
					RectangleF ringRect = new RectangleF((float)(center.X - ringRadius), (float)(center.Y - ringRadius), (float)(ringRadius * 2), (float)(ringRadius * 2));
					pGraphics.DrawEllipse(radialPen, ringRect);
					PointF flagAtPoint = new PointF((float)(ringRadius * Math.Sin(0.0)), (float)(ringRadius * -Math.Cos(0.0)));
					try
					{
						pGraphics.FillEllipse(fillBrush, ringRect.X + 1, ringRect.Y + 1, ringRect.Width - 2, ringRect.Height - 2);
					}
					catch
					{
					}
					flagAtPoint.X += center.X;
					flagAtPoint.Y += center.Y;
					pGraphics.DrawLine(radialPen, center, flagAtPoint);

					DrawCompass(pGraphics, 0, pRectangle);

					Rectangle ggeRect = new Rectangle((int)(center.X - ggeSize / 2), (int)(center.Y - ggeSize / 2), ggeSize, ggeSize);

					if (cDisplayedEquips.Count > 0)
					{
						using (Pen streetlightPen = new Pen(Brushes.Gray, 10F))
						{
							foreach (DisplayedEquip equip in cDisplayedEquips)
							{
								if (equip.cIsStreetlight)
								{
									// Streetlights sit at a quarter of the control's smaller
									// dimension, whatever the zoom; this uses Width and Height,
									// not pRectangle.
									double magnitude = Math.Min(Width, Height) / 4;
									PointF lStreetlightPoint = new PointF((float)(magnitude * Math.Sin(equip.cRealWorldAngle)), (float)(magnitude * -Math.Cos(equip.cRealWorldAngle)));
									lStreetlightPoint.X += center.X;
									lStreetlightPoint.Y += center.Y;
									magnitude = 32;
									pGraphics.FillEllipse(Brushes.Gray, new RectangleF(lStreetlightPoint.X - (float)(magnitude / 2), lStreetlightPoint.Y - (float)(magnitude / 2), (float)magnitude, (float)magnitude));
									pGraphics.DrawLine(streetlightPen, center, lStreetlightPoint);
								}
							}
						}
						foreach (DisplayedEquip equip in cDisplayedEquips)
						{
							if (!equip.cIsStreetlight)
							{
								// Two units are offset by +π/5 and −π/5, three units by +π/4, 0
								// and −π/4, and any other count stacks at the same bearing. Each
								// circle is 30 px across, centred 15 px out from the centre.
								for (int sleeveCounter = 0; sleeveCounter < equip.cCount; sleeveCounter++)
								{
									double bearingadjustRadians = 0;
									if (equip.cCount == 2)
									{
										bearingadjustRadians = Math.PI / 5;
										if (sleeveCounter > 0)
											bearingadjustRadians = -bearingadjustRadians;
									}
									else if (equip.cCount == 3)
									{
										bearingadjustRadians = Math.PI / 4;
										if (sleeveCounter == 2)
											bearingadjustRadians = -bearingadjustRadians;
										else if (sleeveCounter > 0)
											bearingadjustRadians = 0;
									}
									double drawdiameter = 30;
									PointF lEquipmentPoint = new PointF((float)(drawdiameter / 2.0 * Math.Sin(equip.cRealWorldAngle + bearingadjustRadians)), (float)(drawdiameter / 2.0 * -Math.Cos(equip.cRealWorldAngle + bearingadjustRadians)));
									lEquipmentPoint.X += center.X;
									lEquipmentPoint.Y += center.Y;
									pGraphics.FillEllipse(Brushes.DarkKhaki, new RectangleF(lEquipmentPoint.X - (float)(drawdiameter / 2.0), lEquipmentPoint.Y - (float)(drawdiameter / 2.0), (float)drawdiameter, (float)drawdiameter));
								}
							}
						}
					}

					foreach (DisplayedSpan radial in cDisplayedSpans)
					{
						PointF farPoint = new PointF((float)(radial.cSpanLength * Math.Sin(radial.cRealWorldAngle)), (float)(radial.cSpanLength * -Math.Cos(radial.cRealWorldAngle)));
						farPoint.X *= (float)cZoom;
						farPoint.Y *= (float)cZoom;
						farPoint.X += center.X;
						farPoint.Y += center.Y;
						if (cSelectedSpans.Contains(radial))
						{
							pGraphics.DrawLine(selSpanPen, center, farPoint);
						}
						else
						{
							pGraphics.DrawLine(spanPen, center, farPoint);
						}
						// The "G" button sits at the midpoint of the scaled span line; MouseUp
						// recomputes this same rectangle for hit testing.
						Rectangle lengthRect = new Rectangle((int)(((center.X + farPoint.X) / 2) - ggeSize / 2), (int)(((center.Y + farPoint.Y) / 2) - ggeSize / 2), ggeSize, ggeSize);
						Corvus3DButton.Draw3DButton(lengthRect, "G", pGraphics, false, Color.White, Color.Gray, Color.Blue, 3, true, false, false, false);
					}
					foreach (DisplayedSpan radial in cDisplayedGuys)
					{
						PointF farPoint = new PointF((float)(radial.cSpanLength * Math.Sin(radial.cRealWorldAngle)), (float)(radial.cSpanLength * -Math.Cos(radial.cRealWorldAngle)));
						// Guys are scaled with cZoomGuy and get no button.
						farPoint.X *= (float)cZoomGuy;
						farPoint.Y *= (float)cZoomGuy;
						farPoint.X += center.X;
						farPoint.Y += center.Y;
						pGraphics.DrawLine(guyPen, center, farPoint);
					}

					Corvus3DButton.Draw3DButton(ggeRect, "+", pGraphics, false, Color.LightGreen, Color.Gray, Color.Brown, 3, true, false, false, false);
				}
			}
			catch
			{
			}
		}

		private bool LengthSame(double d1, double d2)
		{
			// Tolerance of half a unit; the callers pass feet.
			return (Math.Abs(d1 - d2) < 0.5);
		}

		/// <summary>
		/// Circular difference under 2 degrees: 359.5 and 1 gives 358.5, folded to 1.5, so they
		/// match; 359 and 1 fold to 2 and do not match.
		/// </summary>
		private bool AngleSame(double a1, double a2)
		{
			double diff = a1 - a2;
			while (diff < 0) diff += 360;
			while (diff >= 360) diff -= 360;
			if (diff > 180) diff = 360 - diff;
			return diff < 2.0;
		}

		/// <summary>
		/// Wraps degrees into [0, 360).
		/// </summary>
		private double ValidAngle(double pAngle)
		{
			while (pAngle < 0) pAngle += 360;
			while (pAngle >= 360) pAngle -= 360;
			return pAngle;
		}

		private void SpanAnglesControl_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Only a left click with at least one span shown does anything. The centre button is
			// tested first, so it wins wherever it overlaps a "G" button.
			if ((cDisplayedSpans.Count > 0) && (e.Button == MouseButtons.Left))
			{
				PointF center = new PointF((ClientRectangle.Left + ClientRectangle.Right) / 2, (ClientRectangle.Top + ClientRectangle.Bottom) / 2);
				Rectangle ggeRect = new Rectangle((int)(center.X - ggeSize / 2), (int)(center.Y - ggeSize / 2), ggeSize, ggeSize);
				if (ggeRect.Contains(e.Location))
				{
					using (GGE formGGE = new GGE())
					{
						// Only the angle is read here: it is added to every bay and every span
						// pair, while guys and equipment keep their bearings.
						formGGE.HideLength();
						if (formGGE.ShowDialog(this) == DialogResult.OK)
						{
							foreach (KeyValuePair<string, DistanceBearingPair> kvp in cAnalysis.Bays)
							{
								kvp.Value.BearingDeg = ValidAngle((double)formGGE.angleDegrees.Value + kvp.Value.BearingDeg);
							}
							foreach (CollectedSpan thisSpan in cAnalysis.Spans)
							{
								foreach (DistanceBearingPair db in thisSpan.DistancesAndBearings)
								{
									db.BearingDeg = ValidAngle((double)formGGE.angleDegrees.Value + db.BearingDeg);
								}
							}

							cDisplayedSpans.Clear();
							cDisplayedGuys.Clear();
							cSelectedSpans.Clear();
							cDisplayedEquips.Clear();
							AggregateSpans(cAnalysis);
							AggregateGuys(cAnalysis);
							BuildEquips(cAnalysis);

							ZoomToFit();
							Invalidate();
							// The event is raised only after this rotation, not after a
							// single-span edit.
							if (GGE_Performed != null)
							{
								GGE_Performed(this, new EventArgs());
							}
						}
					}
				}
				else
				{
					foreach (DisplayedSpan radial in cDisplayedSpans)
					{
						PointF farPoint = new PointF((float)(radial.cSpanLength * Math.Sin(radial.cRealWorldAngle)), (float)(radial.cSpanLength * -Math.Cos(radial.cRealWorldAngle)));
						farPoint.X *= (float)cZoom;
						farPoint.Y *= (float)cZoom;
						farPoint.X += center.X;
						farPoint.Y += center.Y;
						Rectangle lengthRect = new Rectangle((int)(((center.X + farPoint.X) / 2) - ggeSize / 2), (int)(((center.Y + farPoint.Y) / 2) - ggeSize / 2), ggeSize, ggeSize);
						if (lengthRect.Contains(e.Location))
						{
							using (GGE formGGE = new GGE())
							{
								// The original values are rounded to 0.1 degree and 0.1 foot, e.g.
								// 1.5708 rad and 1800 inches give 90.0 and 150.0. Bays anywhere in
								// the analysis that match within the tolerances are changed, but
								// span pairs only within this radial.
								double origSpanAngle = Math.Round(ValidAngle(radial.cRealWorldAngle * 180d / Math.PI), 1);
								double origSpanLength = Math.Round(radial.cSpanLength / 12.0, 1);
								OCalcLE_Control.MakeLegalNumericUpDownValue(formGGE.angleDegrees, origSpanAngle);
								OCalcLE_Control.MakeLegalNumericUpDownValue(formGGE.leadLengthFt, origSpanLength);
								if (formGGE.ShowDialog(this) == DialogResult.OK)
								{
									foreach (KeyValuePair<string, DistanceBearingPair> kvp in cAnalysis.Bays)
									{
										if (LengthSame(kvp.Value.DistanceFt, origSpanLength) && AngleSame(kvp.Value.BearingDeg, origSpanAngle))
										{
											kvp.Value.DistanceFt = (double)formGGE.leadLengthFt.Value;
											kvp.Value.BearingDeg = (double)formGGE.angleDegrees.Value;
										}
									}
									foreach (CollectedSpan thisSpan in radial.cElements)
									{
										foreach (DistanceBearingPair db in thisSpan.DistancesAndBearings)
										{
											if (LengthSame(db.DistanceFt, origSpanLength) && AngleSame(db.BearingDeg, origSpanAngle))
											{
												db.DistanceFt = (double)formGGE.leadLengthFt.Value;
												db.BearingDeg = (double)formGGE.angleDegrees.Value;
											}
										}
									}
									cDisplayedSpans.Clear();
									cDisplayedGuys.Clear();
									cSelectedSpans.Clear();
									cDisplayedEquips.Clear();
									AggregateSpans(cAnalysis);
									AggregateGuys(cAnalysis);
									BuildEquips(cAnalysis);

									ZoomToFit();
									Invalidate();
								}
							}
							// Handling stops at the first button hit, whether the dialog was
							// accepted or cancelled.
							return;
						}
					}
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// PoleTopView
			// 
			this.AutoScaleMode = AutoScaleMode.None;
			this.Name = "PoleTopView";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.SpanAnglesControl_Paint);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SpanAnglesControl_MouseUp);
			this.ResumeLayout(false);

		}
	}
}
