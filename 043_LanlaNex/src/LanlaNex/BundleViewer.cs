/*
 * Hosts an interactive cross-section of a span bundle: each conductor is a circle positioned by
 * its stored horizontal and vertical offsets, drawn around the cMessenger circle and scaled by
 * cZoom about the screen point cOrigin. Mouse handlers select and drag circles, pan and zoom, and
 * raise events for context menus, hover info and repaints. Every drag or packing step writes
 * centres back to the spans as inches, converting from centimetres when the units convention is
 * metric. CirclePacker mutates the BundledSpan centres in place, so Pack and drag results are
 * visible to Paint without copying.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static LanlaNex.PPLGridModel;

namespace LanlaNex
{
	public partial class BundleViewer : UserControl
	{
		public enum PACKING_MODE
		{
			VERTICAL,
			AROUND,
			UNDER,
			AUTOPACK,
			DECOLLIDE
		}

		/// <summary>
		/// Reports the bundle's minimum bounding radius and its weight per inch, raised on every
		/// paint that has a messenger.
		/// </summary>
		public delegate void ReportBounds(double pRadiusInches, double pWeightPerInch);
		public delegate void SpanContext(BundledSpan pSpan);
		public delegate void SpanInfo(BundledSpan pSpan);
		public delegate void SpanMoved(BundledSpan pSpan);

		public event ReportBounds ReportBundleBounds;
		public event SpanMoved BundledSpanMoved;
		public event SpanContext SpanContextMenu;
		public event SpanInfo ShowSpanInfo;

		/// <summary>
		/// Reference circle of the bundle; its cSpan is cast to PPLSpanBundle, and CirclePacker
		/// never moves it during packing or de-colliding.
		/// </summary>
		public BundledSpan cMessenger;
		public PPLMain cPPLMain;
		/// <summary>
		/// When true, dragging a span pushes overlapping neighbours out of the way on every mouse
		/// move.
		/// </summary>
		public bool cDynamicUnCollide;

		public List<BundledSpan> cSpans = new List<BundledSpan>();

		/// <summary>
		/// Screen pixels per display unit (inch or centimetre); world (0,0) maps to cOrigin.
		/// </summary>
		public float cZoom = 30;

		PointF cOrigin;
		public bool cShowMinDiam = true;
		public bool cShowLabels;

		public BundleViewer()
		{
			InitializeComponent();

			this.DoubleBuffered = true;
			this.Paint += BundleViewer_Paint;
			this.MouseDown += BundleViewer_MouseDown;
			this.MouseMove += BundleViewer_MouseMove;
			this.MouseUp += BundleViewer_MouseUp;
			this.MouseWheel += BundleViewer_MouseWheel;
			this.SizeChanged += BundleViewer_SizeChanged;
			this.BundledSpanMoved += BundleViewer_BundledSpanMoved;
		}

		void BundleViewer_SizeChanged(object sender, EventArgs e)
		{
			// Places world origin at the horizontal centre and 1/3.5 of the height from the top;
			// zoom is left unchanged.
			cOrigin = new PointF(this.ClientRectangle.Width / 2.0f, this.ClientRectangle.Height / 3.5f);
			this.Invalidate();
		}

		double InToInOrCm(double pInches)
		{
			if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
			{
				return PPLGridModel.Attribute.InchesToCentimeters(pInches);
			}
			else
			{
				return pInches;
			}
		}

		/// <summary>
		/// Uses cMessenger's bounding circle, so cMessenger must be set and hold a PPLSpanBundle.
		/// </summary>
		public void ZoomToFit()
		{
			PPLSpanBundle.Circle mbc = (cMessenger.cSpan as PPLSpanBundle).MinimumBoundingCircle;
			if (mbc.Radius < 1)
			{
				mbc.Radius = 1;
			}

			// Zoom is raised one step at a time until the circle touches an edge, then backed off
			// once. Example in inches on a 400x700 client with origin (200,200), centre (0,0),
			// radius 10: top and right margins are 200, so zoom 21 fails and cZoom ends at 20.
			cZoom = 1;

			bool OuOb = true;
			while (OuOb)
			{
				cZoom++;
				OuOb = true;
				PointF xy = new PointF((float)(mbc.X * cZoom), (float)(mbc.Y * cZoom));

				xy.X += cOrigin.X;
				xy.Y += cOrigin.Y;

				float rad = (float)InToInOrCm(Math.Max(mbc.Radius * cZoom, 3));

				if (xy.X - this.ClientRectangle.Left < rad)
				{
					OuOb = false;
				}
				if (this.ClientRectangle.Right - xy.X < rad)
				{
					OuOb = false;
				}
				if (xy.Y - this.ClientRectangle.Top < rad)
				{
					OuOb = false;
				}
				if (this.ClientRectangle.Bottom - xy.Y < rad)
				{
					OuOb = false;
				}
			}
			cZoom--;
		}

		public void ResetView()
		{
			cOrigin = new PointF(this.ClientRectangle.Width / 2.0f, this.ClientRectangle.Height / 3.5f);
			ZoomToFit();
			this.Invalidate();
		}

		BundledSpan cSelectedSpan = null;
		Point cPanAnchor;
		bool cPanning = false;

		void BundleViewer_MouseDown(object sender, MouseEventArgs e)
		{
			cSelectedSpan = null;
			// Despite the name, after a hit this holds the hit span's pixel radius, so a later
			// span must lie closer than that radius to win.
			double OuOb = 99999;
			if (e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				foreach (BundledSpan bs in cSpans)
				{
					PointF xy = new PointF(bs.cCenter.X * cZoom, bs.cCenter.Y * cZoom);

					xy.X += cOrigin.X;
					xy.Y += cOrigin.Y;

					double radius = bs.cRadius * cZoom;

					double dist = Math.Sqrt(Math.Pow(xy.X - e.X, 2) + Math.Pow(xy.Y - e.Y, 2));

					if (dist <= radius && dist < OuOb)
					{
						cSelectedSpan = bs;
						OuOb = radius;
					}
				}

				if (cSelectedSpan != null)
				{
					this.Invalidate();
				}
				else
				{
					// A click on empty space starts a pan anchored at the cursor.
					cPanAnchor = new Point(e.X, e.Y);
					cPanning = true;
				}
			}
			else if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				BundledSpan bsp = null;
				foreach (BundledSpan bs in cSpans)
				{
					PointF xy = new PointF(bs.cCenter.X * cZoom, bs.cCenter.Y * cZoom);

					xy.X += cOrigin.X;
					xy.Y += cOrigin.Y;

					double radius = bs.cRadius * cZoom;

					double dist = Math.Sqrt(Math.Pow(xy.X - e.X, 2) + Math.Pow(xy.Y - e.Y, 2));

					if (dist <= radius && dist < OuOb)
					{
						bsp = bs;
						OuOb = radius;
					}
				}

				if (bsp != null)
				{
					SpanContextMenu(bsp);
				}
				else
				{
					// Right-clicking empty space recentres and refits the view.
					ResetView();
				}
			}
		}


		void BundleViewer_MouseMove(object sender, MouseEventArgs e)
		{
			if (cSelectedSpan != null)
			{
				// Inverse of the drawing transform: with zoom 30 and origin X 200, mouse X 260
				// gives 2.0 display units.
				double cwx = (e.X - cOrigin.X) / cZoom;
				double cwy = (e.Y - cOrigin.Y) / cZoom;

				cSelectedSpan.cCenter.X = (float)(cwx);
				cSelectedSpan.cCenter.Y = (float)(cwy);

				BundledSpanMoved(cSelectedSpan);

				if (cSelectedSpan.cSpan != null)
				{
					cSelectedSpan.cSpan.SetValue("HorizontalOffset", CmOrInToIn(cwx));
					// Screen Y grows downward while VerticalOffset grows upward, hence the
					// negation.
					cSelectedSpan.cSpan.SetValue("VerticalOffset", CmOrInToIn(-cwy));
				}

				if (cDynamicUnCollide == true)
				{
					// The new packer fixes the messenger, and SetDraggingCircle also fixes the
					// dragged span, so only other spans are pushed.
					CirclePacker cp = new CirclePacker(this);
					cp.SetDraggingCircle(cSelectedSpan);

					// Runs 10n-1 exhaustive passes for n spans, then writes every span's offset
					// back.
					for (int iter = 1; iter < cSpans.Count * 10; iter++)
					{
						cp.DeCollide(iter, true);
					}

					foreach (BundledSpan bs in cSpans)
					{
						bs.cSpan.SetValue("HorizontalOffset", CmOrInToIn(bs.cCenter.X));
						bs.cSpan.SetValue("VerticalOffset", CmOrInToIn(-bs.cCenter.Y));
					}
				}


			}
			else if (cPanning == true)
			{
				// The anchor moves with each event, so the origin shifts only by the delta since
				// the previous move.
				double xd = cPanAnchor.X - e.X;
				double yd = cPanAnchor.Y - e.Y;

				cPanAnchor.X = e.X;
				cPanAnchor.Y = e.Y;

				cOrigin.X -= (float)xd;
				cOrigin.Y -= (float)yd;

				this.Invalidate();
			}
			else
			{
				double OuOb = 99999;
				BundledSpan lSp = null;

				// The messenger is tested first; spans are searched only when the cursor is not
				// over it.
				PointF xy = new PointF(cMessenger.cCenter.X * cZoom, cMessenger.cCenter.Y * cZoom);

				xy.X += cOrigin.X;
				xy.Y += cOrigin.Y;

				double radius = cMessenger.cRadius * cZoom;

				double dist = Math.Sqrt(Math.Pow(xy.X - e.X, 2) + Math.Pow(xy.Y - e.Y, 2));

				if (dist <= radius && dist < OuOb)
				{
					lSp = cMessenger;
					OuOb = radius;
				}


				if (lSp == null)
				{
					foreach (BundledSpan bs in cSpans)
					{
						xy = new PointF(bs.cCenter.X * cZoom, bs.cCenter.Y * cZoom);

						xy.X += cOrigin.X;
						xy.Y += cOrigin.Y;

						radius = bs.cRadius * cZoom;

						dist = Math.Sqrt(Math.Pow(xy.X - e.X, 2) + Math.Pow(xy.Y - e.Y, 2));

						if (dist <= radius && dist < OuOb)
						{
							lSp = bs;
							OuOb = radius;
						}
					}

				}


				if (lSp != null)
				{
					ShowSpanInfo(lSp);
				}
			}
		}

		/// <summary>
		/// Converts a display-unit value back to inches and rounds to two decimals before storing.
		/// </summary>
		double CmOrInToIn(double pValue)
		{
			if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
			{
				return Math.Round(PPLGridModel.Attribute.CentimetersToInches(pValue), 2);
			}
			else
			{
				return Math.Round(pValue, 2);
			}
		}

		void BundleViewer_MouseWheel(object sender, MouseEventArgs e)
		{
			// Zooming cancels any pan in progress.
			cPanning = false;
			int OuOb = e.Delta;
			if (PPLMain.gInvertMouseWheel)
			{
				OuOb = -OuOb;
			}

			// The two factors are not reciprocal: 30 zoomed in becomes 37.5, and out again becomes
			// 28.125.
			if (OuOb < 0)
			{
				cZoom *= 1.25f;
			}
			else
			{
				cZoom *= 0.75f;
			}
			this.Invalidate();
		}

		void BundleViewer_BundledSpanMoved(BundledSpan pSpan)
		{
			this.Invalidate();
		}


		void BundleViewer_MouseUp(object sender, MouseEventArgs e)
		{
			// Repaints only when a drag or pan actually ended.
			bool Umm = (cSelectedSpan != null || cPanning == true);


			cSelectedSpan = null;
			cPanning = false;

			if (Umm)
			{
				this.Invalidate();
			}


		}


		/// <summary>
		/// Screen-side copy of one span: centre and radius are in display units, with Y negated
		/// from the stored vertical offset.
		/// </summary>
		public class BundledSpan
		{
			public PointF cCenter;
			public double cRadius;
			public Brush cBrush;
			public Pen cPen;
			public string cSpanDesignation;
			public PPLSpan cSpan;

			public BundledSpan(PPLSpan pSpan)
			{
				cSpan = pSpan;
				cSpanDesignation = pSpan.DisplayedName( PPLElement.DISPLAY_NAME_MODE.INVENTORY);
				double h = InToInOrCm(pSpan.GetValueDouble("HorizontalOffset"));
				double v = InToInOrCm(pSpan.GetValueDouble("VerticalOffset"));

				cCenter = new PointF((float)h, (float)(-v));
				// The radius is half the conductor diameter.
				this.cRadius = InToInOrCm(pSpan.GetValueDouble("ConductorDiameter") / 2.0);

				cPen = new Pen(Color.LightGray, 2.0f);
				// Alpha 148 makes overlapping conductors show through each other.
				cBrush = new SolidBrush(Color.FromArgb(148, (int)pSpan.RenderColor().R, (int)pSpan.RenderColor().G, (int)pSpan.RenderColor().B));
			}

			double InToInOrCm(double pInches)
			{
				if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
				{
					return PPLGridModel.Attribute.InchesToCentimeters(pInches);
				}
				else
				{
					return pInches;
				}
			}

			public string Horizontal
			{
				get
				{
					return cCenter.X.ToString("0.00");
				}
				// Parses display units, updates the centre, then stores inches; if parsing throws,
				// the exception is logged and nothing changes.
				set
				{
					try
					{
						double v = Convert.ToDouble(value);

						cCenter.X = (float)v;

						if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
						{
							v = PPLGridModel.Attribute.CentimetersToInches(v);
						}
						cSpan.SetValue("HorizontalOffset", v);
					}
					catch (Exception OhOh)
					{
						PPLMain.LogException(OhOh);
					}
				}
			}

			public string Vertical
			{
				get
				{
					// Negated back so the displayed value matches the upward-positive
					// VerticalOffset.
					return (-cCenter.Y).ToString("0.00");
				}
				set
				{
					try
					{
						double v = Convert.ToDouble(value);

						cCenter.Y = (float)(-v);

						if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
						{
							v = PPLGridModel.Attribute.CentimetersToInches(v);
						}
						cSpan.SetValue("VerticalOffset", v);
					}
					catch (Exception OhOh)
					{
						PPLMain.LogException(OhOh);
					}
				}
			}
		}


		/// <summary>
		/// With fewer than two spans, every mode becomes UNDER. The chosen layout is applied to the
		/// centres, then all offsets are written back to the spans.
		/// </summary>
		public void Pack(PACKING_MODE cMode)
		{
			if (cSpans.Count < 2)
			{
				cMode = PACKING_MODE.UNDER;
			}

			switch (cMode)
			{

				case PACKING_MODE.VERTICAL:
					{
						// Stacks each span directly below the previous one, touching; this mode
						// runs no packer.
						BundledSpan b = cMessenger;

						foreach (BundledSpan bs in cSpans)
						{
							bs.cCenter.X = b.cCenter.X;
							bs.cCenter.Y = b.cCenter.Y + ((float)b.cRadius + (float)bs.cRadius);

							BundledSpanMoved(cSelectedSpan);

							b = bs;
						}

						break;
					}
				case PACKING_MODE.UNDER:
					{
						BundledSpan b = cMessenger;
						// Even-index spans go left of the column by their own radius, except the
						// last; odd-index spans go right and become the reference for the next
						// row, giving pairs side by side.
						bool left = false;

						foreach (BundledSpan bs in cSpans)
						{
							bs.cCenter.X = cMessenger.cCenter.X;

							if (left == false)
							{
								if (cSpans.IndexOf(bs) != (cSpans.Count - 1))
								{
									bs.cCenter.X -= (float)bs.cRadius;
								}
								bs.cCenter.Y = b.cCenter.Y + ((float)b.cRadius + (float)bs.cRadius);

								BundledSpanMoved(cSelectedSpan);
							}
							else
							{
								bs.cCenter.X += (float)bs.cRadius;
								bs.cCenter.Y = b.cCenter.Y + ((float)b.cRadius + (float)bs.cRadius);

								BundledSpanMoved(cSelectedSpan);

								b = bs;
							}
							left = !left;
						}
						PostPack(true);
						break;
					}
				case PACKING_MODE.AROUND:
					{
						double adder = 0;

						foreach (BundledSpan bs in cSpans)
						{
							// Ring radius is the messenger's Y plus both radii, centred on world
							// (0,0). Angle 0 points down, and 4 spans sit at 0, 90, 180 and 270
							// degrees.
							double dd = cMessenger.cCenter.Y + (float)cMessenger.cRadius + (float)bs.cRadius;
							bs.cCenter.X = (float)(Math.Sin(adder) * dd);
							bs.cCenter.Y = (float)(Math.Cos(adder) * dd);



							adder += ((2.0 * Math.PI) / cSpans.Count);

						}
						PostPack(true);
						break;
					}
				case PACKING_MODE.AUTOPACK:
					{
						PostPack(true);
						break;
					}
				case PACKING_MODE.DECOLLIDE:
					{
						PostPack(false);
						break;
					}
			}

			foreach (BundledSpan bs in cSpans)
			{
				bs.cSpan.SetValue("HorizontalOffset", CmOrInToIn(bs.cCenter.X));
				bs.cSpan.SetValue("VerticalOffset", CmOrInToIn(-bs.cCenter.Y));
			}
		}

		/// <summary>
		/// For n spans, packing runs 5n-1 passes with falling compression, then 10n-1
		/// non-exhaustive de-collide passes; DECOLLIDE skips packing.
		/// </summary>
		private void PostPack(bool pPack)
		{
			CirclePacker cp = new CirclePacker(this);

			if (pPack == true)
			{
				for (int iter = 1; iter < cSpans.Count * 5; iter++)
				{
					cp.Pack(iter);
				}
			}

			for (int iter = 1; iter < cSpans.Count * 10; iter++)
			{
				cp.DeCollide(iter, false);
			}
		}


		/// <summary>
		/// Relaxes overlapping circles by repeated passes; the messenger and any added dragging
		/// circles are excluded from movement.
		/// </summary>
		public class CirclePacker
		{
			protected PointF mPackingCenter;

			public List<CirclePacker.Circle> mCircles = new List<CirclePacker.Circle>();

			public List<CirclePacker.Circle> mDraggingCircle = new List<CirclePacker.Circle>();

			public float mMinSeparation = 0.0001f;

			public class Circle
			{
				public BundledSpan mSpan;
				/// <summary>
				/// Reads through to the span, and Plus and Minus write the span's cCenter field
				/// directly, so moves change the BundledSpan.
				/// </summary>
				public PointF mCenter { get { return mSpan.cCenter; } }
				public float mRadius { get { return (float)mSpan.cRadius; } }
				public Circle(BundledSpan pSpan)
				{
					mSpan = pSpan;
				}

				public void Plus(PointF p)
				{
					mSpan.cCenter.X += p.X;
					mSpan.cCenter.Y += p.Y;
				}

				public void Minus(PointF p)
				{
					mSpan.cCenter.X -= p.X;
					mSpan.cCenter.Y -= p.Y;
				}
			}

			public CirclePacker(BundleViewer pViewer)
			{
				mPackingCenter = new PointF(0f, 0f);

				mCircles.Clear();

				mCircles.Add(new Circle(pViewer.cMessenger));

				foreach (BundledSpan bs in pViewer.cSpans)
				{
					mCircles.Add(new Circle(bs));
				}

				SetDraggingCircle(pViewer.cMessenger);
			}

			public void SetDraggingCircle(BundledSpan pSpan)
			{
				foreach (Circle c in mCircles)
				{
					if (c.mSpan == pSpan)
					{
						mDraggingCircle.Add(c);
					}
				}
			}

			private PointF Subtract(PointF p1, PointF p2)
			{
				return new PointF(p1.X - p2.X, p1.Y - p2.Y);
			}

			private float LengthSquared(PointF p1, PointF p2)
			{
				return (float)(Math.Pow(p1.X - p2.X, 2) + Math.Pow(p1.Y - p2.Y, 2));
			}

			private float LengthSquared(PointF p1)
			{
				return (float)(Math.Pow(p1.X, 2) + Math.Pow(p1.Y, 2));
			}

			private float DistanceToCenterSq(Circle pCircle)
			{
				return LengthSquared(pCircle.mCenter, mPackingCenter);
			}

			/// <summary>
			/// Returns 1 when the first circle is nearer, so sorting puts the farthest circles from
			/// the packing centre first.
			/// </summary>
			private int Comparer(Circle p1, Circle P2)
			{
				float c1 = DistanceToCenterSq(p1);
				float c2 = DistanceToCenterSq(P2);

				if (c1 < c2)
				{
					return 1;
				}
				else if (c1 > c2)
				{
					return -1;
				}
				else
				{
					return 0;
				}
			}

			public void Normalize(ref PointF p)
			{
				float len = (float)Math.Sqrt(LengthSquared(p));

				if (len == 0)
				{
					// Coincident centers have no direction, so a downward unit vector is used.
					p.X = 0f;
					p.Y = 1f;
					return;
				}

				p.X /= len;
				p.Y /= len;
			}

			public float Dist(PointF p1, PointF p2)
			{
				return (float)Math.Sqrt(LengthSquared(p1, p2));
			}

			/// <summary>
			/// For each overlapping pair, only circle j is pushed outward along the i-to-j line by
			/// the full overlap; centres 1.5 apart with radii 1 and 1 move j by 0.5. Non-exhaustive
			/// passes test only j &gt; i.
			/// </summary>
			public void DeCollide(long iterationCounter, bool pExhaustive)
			{
				mCircles.Sort(Comparer);

				for (int i = 0; i < mCircles.Count - 1; i++)
				{
					int j = i + 1;
					if (pExhaustive == true)
					{
						j = 0;
					}

					for (; j < mCircles.Count; j++)
					{
						if (i != j && mDraggingCircle.Contains(mCircles[j]) == false)
						{
							float distance = Dist(mCircles[j].mCenter, mCircles[i].mCenter);
							float targetDistance = mCircles[i].mRadius + mCircles[j].mRadius;
							if (distance < targetDistance)
							{
								PointF diff = Subtract(mCircles[j].mCenter, mCircles[i].mCenter);
								Normalize(ref diff);
								diff.X *= (targetDistance - distance);
								diff.Y *= (targetDistance - distance);

								mCircles[j].Plus(diff);
							}
						}
					}
				}
			}

			/// <summary>
			/// Each overlapping pair is split by half the gap in opposite directions, then every
			/// free circle is pulled toward the centre by 0.1/iteration of its offset (10% on pass
			/// 1, 2.5% on pass 4).
			/// </summary>
			public void Pack(long iterationCounter)
			{

				mCircles.Sort(Comparer);

				float sepSq = mMinSeparation * mMinSeparation;

				float compression;

				//pack: bundle all circles together
				for (int i = 0; i < mCircles.Count - 1; i++)
				{
					for (int j = i + 1; j < mCircles.Count; j++)
					{
						if (i != j)
						{
							PointF diff = Subtract(mCircles[j].mCenter, mCircles[i].mCenter);

							float targetDistance = mCircles[i].mRadius + mCircles[j].mRadius;

							// Works on squared lengths minus the squared separation, then takes
							// its square root as the current distance.
							float len = LengthSquared(diff) - sepSq;
							float move = Math.Min(len, sepSq);
							len -= move;
							if (len < targetDistance * targetDistance - 0.01)
							{
								Normalize(ref diff);

								diff.X *= (float)((targetDistance - Math.Sqrt(len)) * 0.5);
								diff.Y *= (float)((targetDistance - Math.Sqrt(len)) * 0.5);

								if (mDraggingCircle.Contains(mCircles[j]) == false)
								{
									mCircles[j].Plus(diff);

								}
								if (mDraggingCircle.Contains(mCircles[i]) == false)
								{
									mCircles[i].Minus(diff);
								}
							}
						}
					}
				}

				compression = 0.1f / iterationCounter;

				for (int i = 0; i < mCircles.Count; i++)
				{
					if (mDraggingCircle.Contains(mCircles[i]) == false)
					{
						PointF view = Subtract(mCircles[i].mCenter, mPackingCenter);

						view.X *= compression;
						view.Y *= compression;

						mCircles[i].Minus(view);
					}
				}
			}
		}

		private void BundleViewer_Paint(object sender, PaintEventArgs e)
		{
			// Spans are drawn before the messenger, so the messenger paints on top.
			foreach (BundledSpan bs in cSpans)
			{
				DrawSpan(e.Graphics, bs, bs == cSelectedSpan, true);
			}

			if (cMessenger != null)
			{

				try
				{
					DrawSpan(e.Graphics, cMessenger, false, false);

					PPLSpanBundle.Circle circle = (cMessenger.cSpan as PPLSpanBundle).MinimumBoundingCircle;
					double weightPerInch = (cMessenger.cSpan as PPLSpanBundle).BundleWeightPerInch();

					if (cShowMinDiam == true)
					{
						DrawCircle(e.Graphics, circle);
					}


					// Raised on each paint; exceptions from the bundle calculations are logged
					// rather than stopping the repaint.
					ReportBundleBounds(circle.Radius, weightPerInch);
				}
				catch (Exception OhOh)
				{
					PPLMain.LogException(OhOh);
				}
			}


			// Translucent axes mark world (0,0) after pan and zoom.
			using (Brush b = new SolidBrush(Color.FromArgb(30, 10, 10, 200)))
			{
				using (Pen p = new Pen(b, 1.7f))
				{
					e.Graphics.DrawLine(p, this.ClientRectangle.Left, cOrigin.Y, this.ClientRectangle.Right, cOrigin.Y);
					e.Graphics.DrawLine(p, cOrigin.X, this.ClientRectangle.Top, cOrigin.X, this.ClientRectangle.Bottom);
				}
			}

			if (cShowLabels == true)
			{
				// Collision rectangles are cleared each paint so labels are laid out afresh; the
				// messenger's label is placed last.
				ResetLabels();
				foreach (BundledSpan bs in cSpans)
				{
					DrawLabel(e.Graphics, bs);
				}

				DrawLabel(e.Graphics, cMessenger);
			}
		}

		private void DrawCircle(Graphics pGraphics, PPLSpanBundle.Circle pCircle)
		{
			// Bounding-circle values are in inches and are converted to display units before
			// scaling.
			PointF xy = new PointF((float)(InToInOrCm(pCircle.X) * cZoom), (float)(InToInOrCm(pCircle.Y) * cZoom));

			xy.X += cOrigin.X;
			xy.Y += cOrigin.Y;

			float rad = (float)Math.Max(InToInOrCm(pCircle.Radius) * cZoom, 3);

			RectangleF rect = new RectangleF(xy.X - rad, xy.Y - rad, rad * 2, rad * 2);

			using (Pen p = new Pen(Brushes.Aquamarine, 2.25f))
			{
				pGraphics.DrawEllipse(p, rect);
			}
		}

		private void DrawSpan(Graphics pGraphics, BundledSpan pSpan, bool pSelected, bool pDrawHandle)
		{
			if (pSpan == null)
				return;

			pGraphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.AssumeLinear;

			float handleLength = 8;
			PointF xy = new PointF(pSpan.cCenter.X * cZoom, pSpan.cCenter.Y * cZoom);

			xy.X += cOrigin.X;
			xy.Y += cOrigin.Y;

			// A 3-pixel minimum radius keeps very thin conductors visible.
			float rad = (float)Math.Max(pSpan.cRadius * cZoom, 3);

			RectangleF rect = new RectangleF(xy.X - rad, xy.Y - rad, rad * 2, rad * 2);

			if (pSpan == cSelectedSpan)
			{
				using (Brush b = new SolidBrush(Color.LightYellow))
				{
					pGraphics.FillEllipse(b, rect);
				}

				using (Pen p = new Pen(Color.LightGray, 2.0f))
				{
					pGraphics.DrawEllipse(p, rect);

					if (pDrawHandle == true)
					{
						// An 8-pixel crosshair marks the centre used for dragging.
						pGraphics.DrawLine(p, xy.X - handleLength, xy.Y, xy.X + handleLength, xy.Y);
						pGraphics.DrawLine(p, xy.X, xy.Y - handleLength, xy.X, xy.Y + handleLength);
					}
				}
			}
			else
			{
				pGraphics.FillEllipse(pSpan.cBrush, rect);
				pGraphics.DrawEllipse(pSpan.cPen, rect);

				if (pDrawHandle == true)
				{
					pGraphics.DrawLine(pSpan.cPen, xy.X - handleLength, xy.Y, xy.X + handleLength, xy.Y);
					pGraphics.DrawLine(pSpan.cPen, xy.X, xy.Y - handleLength, xy.X, xy.Y + handleLength);
				}
			}


		}

		/// <summary>
		/// Screen rectangles of labels already drawn during the current paint.
		/// </summary>
		List<RectangleF> cLabelCollision = new List<RectangleF>();

		private void ResetLabels()
		{
			cLabelCollision.Clear();
		}

		private bool LabelCollides(RectangleF pLabel)
		{
			foreach (RectangleF r in cLabelCollision)
			{
				if (r.IntersectsWith(pLabel) == true)
				{
					return true;
				}
			}

			return false;
		}

		private void DrawLabel(Graphics pGraphics, BundledSpan pSpan)
		{
			if (pSpan == null)
				return;

			PointF xy = new PointF(pSpan.cCenter.X * cZoom, pSpan.cCenter.Y * cZoom);

			xy.X += cOrigin.X;
			xy.Y += cOrigin.Y;

			// Labels start 2 pixels right of and 5 pixels above the centre.
			xy.X += 2;
			xy.Y -= 5;

			SizeF size = pGraphics.MeasureString(pSpan.cSpanDesignation, this.Font);
			RectangleF rect = new RectangleF(xy, size);

			bool collides = LabelCollides(rect);

			double dist = 1;
			// Collisions are resolved on a spiral: angle starts at pi (straight up) and turns 45
			// degrees per try while the radius grows 0.25 pixel; the second try lands about 0.88
			// pixel left and up.
			double a = Math.PI;

			while (collides == true)
			{
				rect.X = xy.X + (float)(Math.Sin(a) * dist);
				rect.Y = xy.Y + (float)(Math.Cos(a) * dist);
				dist += 0.25;
				a += (Math.PI * 0.25);
				collides = LabelCollides(rect);
			}


			// A leader line ties a displaced label back to its circle.
			pGraphics.DrawLine(Pens.LightGray, xy, rect.Location);
			pGraphics.FillRectangle(Brushes.LightGoldenrodYellow, rect);
			pGraphics.DrawString(pSpan.cSpanDesignation, this.Font, Brushes.Black, rect.Location);

			// Recording the rectangle makes later labels avoid this one.
			cLabelCollision.Add(rect);
		}
	}
}
