/*
 * Models a cable hung between two supports as a catenary and derives its sag, tensions, length and
 * shape. The span constructor reads length, sag, height difference and load factors from a
 * SpanWrapper, either throwing on bad values or clamping them and writing the clamped values back.
 * Computew then sets the loaded weight per foot. ComputeH searches for the horizontal tension that
 * reproduces the stored sag, and the ComputeXl, Xr, Dl, Dr, Tl, Tr, Tav and L chain builds on that
 * result, with each step throwing when an input it checks is still NaN. ZeroTensionLength and YatX
 * build on that chain, and equality and hashing compare rounded span, elevation and weight plus
 * the span's modulus and thermal coefficient.
 */
using System;
using System.Linq;
using LanlaNex;

namespace LanteRio
{
	public class PPLCatenary
	{
		//use this for RUC
		public Double windAreaConstant = 24.0f;
		/// <summary>
		/// Read only on the drag path of Computew; the throwing span constructor requires it
		/// between 0.01 and 10.
		/// </summary>
		public Double iceConstant = 0.75f;
		/// <summary>
		/// Source of span inputs. It stays null for the parameterless and copy constructors, so
		/// ZeroTensionLength, Computew, GetHashCode, Equals and YatX need an instance built from a
		/// span or cloned from one.
		/// </summary>
		private SpanWrapper cReferenceToPPLSpan = null;

		/// <summary>
		/// These properties are plain aliases of the short public fields below, so writing either
		/// one changes the same value.
		/// </summary>
		public double SagInFeet
		{
			get { return D; }
			set { D = value; }
		}
		public double ElevationDifferenceInFeet
		{
			get { return h; }
			set { h = value; }
		}
		public double HorizontalSpanDistanceInFeet
		{
			get { return S; }
			set { S = value; }
		}
		public double HorizontalTensionLbs
		{
			get { return H; }
			set { H = value; }
		}
		public double WeightPlusIcePlusWindLbsPerFoot
		{
			get { return w; }
			set { w = value; }
		}
		public double HorizDistLeftToMinimaFeet
		{
			get { return Xl; }
			set { Xl = value; }
		}
		public double HorizDistRightToMinimaFeet
		{
			get { return Xr; }
			set { Xr = value; }
		}
		public double TotalCableLengthFeet
		{
			get { return L; }
			set { L = value; }
		}
		public double DropLeftToMinimaFeet
		{
			get { return Dl; }
			set { Dl = value; }
		}
		public double DropRightToMinimaFeet
		{
			get { return Dr; }
			set { Dr = value; }
		}
		public double TensionInCableAtLeftSupportLbs
		{
			get { return Tl; }
			set { Tl = value; }
		}
		public double TensionInCableAtRightSupportLbs
		{
			get { return Tr; }
			set { Tr = value; }
		}
		public double TensionInCableAverageLbs
		{
			get { return Tav; }
			set { Tav = value; }
		}

		/// <summary>
		/// Filled by GetHashCode and read by Equals; before the first hash call both hold 0.
		/// </summary>
		private int cCacheMOE;
		private int cCacheTHERM;
		/// <summary>
		/// NaN marks a value as not yet computed, which is what the Compute methods test before
		/// using it.
		/// </summary>
		public double D = double.NaN;
		public double h = double.NaN;
		public double S = double.NaN;
		public double H = double.NaN;
		public double w = double.NaN;
		public double Xl = double.NaN;
		public double Xr = double.NaN;
		public double L = double.NaN;
		public double Dl = double.NaN;
		public double Dr = double.NaN;
		public double Tl = double.NaN;
		public double Tr = double.NaN;
		public double Tav = double.NaN;
		/// <summary>
		/// -1 means no hash has been computed yet. After the first call the cached hash stays the
		/// same even if S, h or w change.
		/// </summary>
		private int cHashCode = -1;
		//mult for PPL files
		public static double gWindUnitLengthMult = 12.0f;
		/// <summary>
		/// Copies the numeric state and both load constants, but neither the span reference nor the
		/// hash caches.
		/// </summary>
		public void Copy(PPLCatenary pOther)
		{
			D = pOther.D;
			h = pOther.h;
			S = pOther.S;
			H = pOther.H;
			w = pOther.w;
			Xl = pOther.Xl;
			Xr = pOther.Xr;
			L = pOther.L;
			Dl = pOther.Dl;
			Dr = pOther.Dr;
			Tl = pOther.Tl;
			Tr = pOther.Tr;
			Tav = pOther.Tav;
			windAreaConstant = pOther.windAreaConstant;
			iceConstant = pOther.iceConstant;
		}
		public PPLCatenary()
		{
		}
		public PPLCatenary(PPLCatenary pOther)
		{
			Copy(pOther);
		}
		/// <summary>
		/// In throwing mode, invalid inputs raise exceptions. Otherwise the span itself is
		/// corrected: a weight under 0.01 becomes 5, sag is raised to 0.005 ft and length to 1 ft.
		/// w and H remain NaN here.
		/// </summary>
		public PPLCatenary(SpanWrapper pReferenceToPPLSpan, bool pThrowErrors)
		{
			cReferenceToPPLSpan = pReferenceToPPLSpan;
			if (pThrowErrors == true)
			{
				if (cReferenceToPPLSpan.UnitWeightLbPerFt < 0.0f) { throw new Exception("Negative unit weight."); }
				if (cReferenceToPPLSpan.MinTempMidspanSagFt < 0.005) { throw new Exception("Midspan sag out of range (too low)."); }
				if (cReferenceToPPLSpan.SpanLengthFt < 1.0f) { throw new Exception("Span length out of range (too low)."); }
			}
			else
			{
				if (cReferenceToPPLSpan.UnitWeightLbPerFt < 0.01) { cReferenceToPPLSpan.UnitWeightLbPerFt = 5.0f; }
				if (cReferenceToPPLSpan.MinTempMidspanSagFt < 0.005) { cReferenceToPPLSpan.MinTempMidspanSagFt = 0.005; }
				if (cReferenceToPPLSpan.SpanLengthFt < 1.0f) { cReferenceToPPLSpan.SpanLengthFt = 1.0f; }
			}
			S = cReferenceToPPLSpan.SpanLengthFt;
			D = cReferenceToPPLSpan.MinTempMidspanSagFt;
			h = cReferenceToPPLSpan.DeltaHeightFt;
			iceConstant = cReferenceToPPLSpan.IceFactor;
			windAreaConstant = cReferenceToPPLSpan.WindFactor;
			// The ice and wind factor checks run after those values have already been copied, and
			// only in throwing mode.
			if (pThrowErrors == true)
			{
				if (iceConstant < 0.01) { throw new Exception("Ice factor out of range (too low)."); }
				if (iceConstant > 10.0f) { throw new Exception("Ice factor out of range (too high)."); }
				if (windAreaConstant < 0.25f) { throw new Exception("Wind factor out of range (too low)."); }
			}
		}
		/// <summary>
		/// The clone shares the same SpanWrapper object rather than a copy of it.
		/// </summary>
		public PPLCatenary Clone()
		{
			PPLCatenary mClonedCatenary = new PPLCatenary();
			mClonedCatenary.Copy(this);
			mClonedCatenary.cReferenceToPPLSpan = cReferenceToPPLSpan;
			return mClonedCatenary;
		}
		public override int GetHashCode()
		{
			// Combines the values as 17*23 + part, then *23 + the next part, and so on, with
			// unchecked int wraparound.
			if (cHashCode != -1) { return cHashCode; }
			int mHash = 17;
			// Adding 0.0 turns a rounded -0.0 into +0.0, so values that Equals treats as equal
			// also hash alike.
			mHash = mHash * 23 + (Math.Round(S, 2) + 0.0).GetHashCode();
			mHash = mHash * 23 + (Math.Round(h, 2) + 0.0).GetHashCode();
			mHash = mHash * 23 + (Math.Round(w, 4) + 0.0).GetHashCode();
			cCacheMOE = (int)cReferenceToPPLSpan.ModulusOfElasticity;
			mHash = mHash * 23 + cCacheMOE.GetHashCode();
			// Scaled by 1e7 and truncated, so a coefficient of 0.0000128 is stored as 128.
			cCacheTHERM = (int)(cReferenceToPPLSpan.ThermalCoefficient * 10000000);
			mHash = mHash * 23 + cCacheTHERM.GetHashCode();
			cHashCode = mHash;
			return mHash;
		}
		public override bool Equals(object obj)
		{
			PPLCatenary mOtherCatenary = obj as PPLCatenary;
			//assume they all have the same class as this
			if (Math.Round(w, 4) != Math.Round(mOtherCatenary.w, 4)) { return (false); }
			// Equality uses rounded values (w to 4 places, S and h to 2), and the hash uses the
			// same rounding.
			if (Math.Round(S, 2) != Math.Round(mOtherCatenary.S, 2)) { return (false); }
			if (Math.Round(h, 2) != Math.Round(mOtherCatenary.h, 2)) { return (false); }
			PPLMain.DebugAssert(mOtherCatenary.cReferenceToPPLSpan != null, "Assert Fails", "Equals", 149);
			//the cached values are set in GetHashCode
			//so the equality only applies to the current run
			int mTestValInt = (int)mOtherCatenary.cReferenceToPPLSpan.ModulusOfElasticity;
			if (mTestValInt != cCacheMOE) { return (false); }
			mTestValInt = (int)(mOtherCatenary.cReferenceToPPLSpan.ThermalCoefficient * 10000000);
			if (mTestValInt != cCacheTHERM) { return (false); }
			return (true);
		}
		/// <summary>
		/// Replaces w with the bare cable weight, discarding any earlier Computew result. It then
		/// solves H from the current D and runs the full chain before shortening the length for
		/// stretch and creep.
		/// </summary>
		public double ZeroTensionLength()
		{
			//doesn't like ice just want cable weight here
			w = cReferenceToPPLSpan.UnitWeightLbPerFt;
			//values come out of and go into catenary so set it
			ComputeH();
			//all good - set the rest
			ComputeXl();
			ComputeXr();
			ComputeDl();
			ComputeDr();
			ComputeTl();
			ComputeTr();
			ComputeTav();
			ComputeL();
			// The unstretched chain result; the stretch and creep reductions below are taken from
			// it.
			Double mOriginalCableLength = L;
			PPLMain.DebugAssert(H > 0.0f, "Value of H is too low", "ZeroTensionLength", 179);
			if (double.IsNaN(L) == true) { throw new Exception("Value of Catenary.L is not set."); }
			if (double.IsNaN(H) == true) { throw new Exception("Value of Catenary.H is not set."); }
			// The effective radius is the conductor radius times the solid fraction. It is floored
			// at 1e-7 so the area in the stretch term never reaches zero.
			Double mCableRadiusInches = Math.Max(cReferenceToPPLSpan.ConductorRadiusIn * (cReferenceToPPLSpan.PercentSolid / 100.0f), 0.0000001);
			//E = f0 * 144 * F / (Area * (L - L_0))
			//stress is in lbs / sq_in
			Double mHorizTensionAtLength = mOriginalCableLength * 12.0f * H / (Math.PI * Math.Pow(mCableRadiusInches, 2.0f) * cReferenceToPPLSpan.ModulusOfElasticity) / 12.0f;
			//that's the amount of compensatable elasticity - sag droop due to H tension
			Double mCreepElasticityAtLength = (mOriginalCableLength - mHorizTensionAtLength);
			//how many feet does it lose for tension but keeps for creep
			Double mTensionAdj2 = mCreepElasticityAtLength * cReferenceToPPLSpan.CreepCoefficient * Tav;
			//and that's the final new length
			Double mFinalAdjustedAtTensionLength = (mCreepElasticityAtLength - mTensionAdj2);
			// The result is never below half the span; for a 200 ft span it is at least 100 ft.
			return (Math.Max(mFinalAdjustedAtTensionLength, cReferenceToPPLSpan.SpanLengthFt / 2.0f));
		}
		/// <summary>
		/// Starts from the bare unit weight, optionally adds the weight of an ice ring, then folds
		/// in wind by one of two models chosen by windAreaConstant.
		/// </summary>
		public void Computew(bool pIncludeIce)
		{
			//start from the simple cable weight
			w = cReferenceToPPLSpan.UnitWeightLbPerFt;
			Double mIceThickness = 0;
			// Ice counts only when requested. The same thickness also widens the wind cross
			// section by twice its value.
			if (pIncludeIce == true) { mIceThickness = cReferenceToPPLSpan.IceThicknessIn; }
			if (mIceThickness > 0.0f)
			{
				// The ring area is π(r+t)² − πr² in square inches; /144 converts it to square
				// feet, and times density gives lb/ft. For r=0.5, t=0.5 and density 57 this is
				// 2.356/144*57 ≈ 0.93 lb/ft.
				Double mConductorIceCircumferenceDiameterIn = cReferenceToPPLSpan.ConductorIceCircumferenceIn / Math.PI;
				Double mConductorIceAreaCircleIn = Math.PI * Math.Pow(mConductorIceCircumferenceDiameterIn / 2.0f, 2.0f);
				Double mIceUnitWeight = (Math.PI * Math.Pow(mConductorIceCircumferenceDiameterIn / 2.0f + mIceThickness, 2.0f) - mConductorIceAreaCircleIn) / 144.0f * cReferenceToPPLSpan.IceDensityLbPerFt3;
				//the ice constant is only applied when no wind area constant is used
				if (windAreaConstant <= 0.0f)
				{
					w += mIceUnitWeight * iceConstant;
				}
				else
				{
					w += mIceUnitWeight;
				}
			}

			Double mCableWindCrossSectionIn = cReferenceToPPLSpan.ConductorWindCrossSectionIn + mIceThickness * 2.0f;
			// This value is in degrees. The next line converts the difference from the span angle.
			// |cos(Δ+90°)| equals |sin Δ|, which is 1 for wind across the span and 0 for wind
			// along it.
			Double mWindAngleFromNorthRad = cReferenceToPPLSpan.WindAngleDeg;
			//next line abs may be cheating, assumes worst wind for line
			Double mWindAligned = Math.Abs(Math.Cos((cReferenceToPPLSpan.SpanAngleDegrees - mWindAngleFromNorthRad) * Math.PI / 180.0f + Math.PI / 2.0f));
			// Drag path: wind load = pressure × drag × area × reduction × sin². It is combined
			// with vertical weight as a vector sum, so 1.0 vertical and 0.75 wind give 1.25.
			if (windAreaConstant <= 0.0f)
			{
				Double mBControl = w;
				Double mArea = mCableWindCrossSectionIn * PPLCatenary.gWindUnitLengthMult;
				Double mWindAngleAdj = (Math.Pow(mWindAligned, 2.0f));
				Double mDragCoeff = cReferenceToPPLSpan.WindDragCoefficient;
				Double mSpanReductionFactor = cReferenceToPPLSpan.SpanReductionFactor;
				Double mWindLoad = cReferenceToPPLSpan.WindPressurePSI * mDragCoeff * mArea * mSpanReductionFactor * mWindAngleAdj;
				//ok all good
				w = Math.Sqrt(Math.Pow(mBControl, 2.0f) + Math.Pow(mWindLoad, 2.0f));
			}
			else
			{
				// Linear path: the wind term is added straight to w. A 1.0 in section, constant
				// 24, pressure 4 and wind across the span add 1/24*4 ≈ 0.167.
				Double mAreaSqInPer1000Ft = mCableWindCrossSectionIn / Math.Max(1.0f, windAreaConstant) * cReferenceToPPLSpan.WindPressurePSI * mWindAligned;
				w += mAreaSqInPer1000Ft;
			}
		}

		/// <summary>
		/// Uses the catenary parameter a = Tav / w, so Tl, Tr and w must already be set. For a =
		/// 1000 and S = 200, D = 1000(cosh 0.1 − 1) ≈ 5.0 ft.
		/// </summary>
		public void ComputeSagBasedOnCableLength()
		{
			ComputeTav();
			Double mParam = Tav / w;
			D = mParam * (Math.Cosh(S / (2.0f * mParam)) - 1.0f);
		}
		/// <summary>
		/// Uses the chord length √(S²+h²) rather than S. An H of zero or less is overwritten in
		/// place with 0.01 before solving.
		/// </summary>
		public void ComputeD()
		{
			if (double.IsNaN(H) == true) { throw new Exception("Value of Catenary.H is not set."); }
			if (H <= 0.0f) { H = 0.01; }
			if (double.IsNaN(w) == true) { throw new Exception("Value of Catenary.w is not set."); }
			if (double.IsNaN(S) == true) { throw new Exception("Value of Catenary.S is not set."); }
			if (double.IsNaN(h) == true) { throw new Exception("Value of Catenary.h is not set."); }
			D = H * (Math.Cosh(w * Math.Sqrt(Math.Pow(S, 2.0f) + Math.Pow(h, 2.0f)) / (2.0f * H)) - 1.0f) / w;
			if (double.IsNaN(D) == true) { throw new Exception("Value of Catenary.D was not solved."); }
		}
		/// <summary>
		/// Also overwrites L with the estimated length. H follows from w(L² − 4D²)/(8D).
		/// </summary>
		public Double EstimatedHorizontalTension()
		{
			if (double.IsNaN(w) == true) { throw new Exception("Value of Catenary.w is not set."); }
			if (double.IsNaN(S) == true) { throw new Exception("Value of Catenary.S is not set."); }
			if (double.IsNaN(D) == true) { throw new Exception("Value of Catenary.D is not set."); }
			L = EstimatedCatenaryLength(Math.Sqrt(Math.Pow(S, 2.0f) + Math.Pow(h, 2.0f)), D);
			H = w / (8.0f * D) * (Math.Pow(L, 2.0f) - 4.0f * Math.Pow(D, 2.0f));
			return (H);
		}
		/// <summary>
		/// Sums 32 straight segments along a cosh-shaped curve that is 0 at both ends and −D at
		/// mid-span. The result starts from 10, so it is the polyline length plus 10. A span of
		/// zero or less is returned unchanged.
		/// </summary>
		private Double EstimatedCatenaryLength(Double cSpanLength, Double pMidspanDeflection)
		{
			Double mReturnLength = 10f;
			if (cSpanLength <= 0.0f) { return cSpanLength; }
			int mSpanPointy;
			Double mCoshMidSpan = Math.Cosh(Math.PI) - Math.Cosh(0.0f);
			Double cCoshZero = Math.Cosh(0.0f);
			Double mStepCount = 32f;
			mSpanPointy = 0;
			Double mPrevDeflect = 0f;
			Double mPrevSpanPoint = 0f;
			// The extra 0.001 keeps the far end point in the loop despite rounding in the repeated
			// additions, giving 33 points.
			for (Double mCalcMant = -cSpanLength / 2.0f; mCalcMant <= cSpanLength / 2.0f + 0.001; mCalcMant += cSpanLength / mStepCount)
			{
				Double mCosh = Math.Cosh(mCalcMant * Math.PI / (cSpanLength / 2.0f));
				Double mThisDeflect = -((1.0f - (mCosh - cCoshZero) / mCoshMidSpan) * pMidspanDeflection);
				if (mSpanPointy > 0)
				{
					mReturnLength += Math.Sqrt(Math.Pow(mPrevSpanPoint - mCalcMant, 2.0f) + Math.Pow(mPrevDeflect - mThisDeflect, 2.0f));
				}
				mPrevDeflect = mThisDeflect;
				mPrevSpanPoint = mCalcMant;
				mSpanPointy++;
			}
			return (mReturnLength);
		}

		/// <summary>
		/// Bracketing search. H moves by +100 until D drops to or below the target sag. The step
		/// then reverses at a tenth of the size (−10, then +1, then −0.1), and the search stops
		/// once a crossing happens with a step under 1. The stored D is left at the sag of the
		/// final H.
		/// </summary>
		public void ComputeH()
		{
			//solve backwards from the sag, starting at an estimate
			Double mEst0 = EstimatedHorizontalTension();
			Double mLastD = D;
			H = mEst0;
			Double mDifference = 100.0f;
			int mEmLoops = 1000;
			while (true)
			{
				mEmLoops--;
				// The search gives up after 1000 passes.
				if (mEmLoops < 0) { throw new Exception("Failed to converge"); }
				ComputeD();
				//check for did we just cross our objective (depends on direction we're moving)
				if (mDifference > 0f)
				{
					//while shrinking
					if (D <= mLastD)
					{
						//ended up outside
						if (Math.Abs(mDifference) < 1f)
						{
							//close if we're close and going in the right direction
							break;
						}
						//else reverse the step and try again
						mDifference = -mDifference / 10.0f;
					}
				}
				else
				{
					//while growing
					if (D >= mLastD)
					{
						//ended up outside
						if (Math.Abs(mDifference) < 1f)
						{
							//close if we're close and going in the right direction
							break;
						}
						//else reverse the step and try again
						mDifference = -mDifference / 10.0f;
					}
				}
				H += mDifference;
			}
			PPLMain.DebugAssert(H > 0.0f, "Horizontal tension too low", "ComputeH", 354);
		}
		/// <summary>
		/// The distance from the left support to the low point is S/2·(1 + h/4D). With S=200, h=10
		/// and D=5 this gives Xl=150 and Xr=50, which always sum to S. When |h| &gt; 4D, one of
		/// them is negative.
		/// </summary>
		public void ComputeXl()
		{
			if (double.IsNaN(D) == true) { throw new Exception("Value of Catenary.D is not set."); }
			if (double.IsNaN(S) == true) { throw new Exception("Value of Catenary.S is not set."); }
			if (double.IsNaN(h) == true) { throw new Exception("Value of Catenary.h is not set."); }
			Xl = .5f * (1.0f + h / (4.0f * D)) * S;
			if (double.IsNaN(Xl) == true) { throw new Exception("Value of Catenary.Xl was not solved."); }
		}
		public void ComputeXr()
		{
			if (double.IsNaN(D) == true) { throw new Exception("Value of Catenary.D is not set."); }
			if (double.IsNaN(S) == true) { throw new Exception("Value of Catenary.S is not set."); }
			if (double.IsNaN(h) == true) { throw new Exception("Value of Catenary.h is not set."); }
			Xr = .5f * (1.0f - h / (4.0f * D)) * S;
			if (double.IsNaN(Xr) == true) { throw new Exception("Value of Catenary.Xr was not solved."); }
		}
		/// <summary>
		/// Parabolic length approximation, S plus a term that grows with the square of w/H.
		/// </summary>
		public void ComputeL()
		{
			if (double.IsNaN(D) == true) { throw new Exception("Value of Catenary.D is not set."); }
			if (double.IsNaN(S) == true) { throw new Exception("Value of Catenary.S is not set."); }
			if (double.IsNaN(h) == true) { throw new Exception("Value of Catenary.h is not set."); }
			if (double.IsNaN(H) == true) { throw new Exception("Value of Catenary.H is not set."); }
			if (double.IsNaN(Xl) == true) { throw new Exception("Value of Catenary.Xl is not set."); }
			if (double.IsNaN(Xr) == true) { throw new Exception("Value of Catenary.Xr is not set."); }
			L = S + (Math.Pow(Xl, 3.0f) + Math.Pow(Xr, 3.0f)) * Math.Pow(w, 2.0f) / (6.0f * Math.Pow(H, 2.0f));
		}
		/// <summary>
		/// Drop from the left support to the low point. With w=1, Xl=150 and H=2250 it is
		/// 1*22500/4500 = 5 ft.
		/// </summary>
		public void ComputeDl()
		{
			if (double.IsNaN(H) == true) { throw new Exception("Value of Catenary.H is not set."); }
			if (double.IsNaN(Xl) == true) { throw new Exception("Value of Catenary.Xl is not set."); }
			if (double.IsNaN(w) == true) { throw new Exception("Value of Catenary.w is not set."); }
			Dl = w * Math.Pow(Xl, 2.0f) / (2.0f * H);
		}
		public void ComputeDr()
		{
			if (double.IsNaN(H) == true) { throw new Exception("Value of Catenary.H is not set."); }
			if (double.IsNaN(Xr) == true) { throw new Exception("Value of Catenary.Xr is not set."); }
			if (double.IsNaN(w) == true) { throw new Exception("Value of Catenary.w is not set."); }
			Dr = w * Math.Pow(Xr, 2.0f) / (2.0f * H);
		}
		/// <summary>
		/// End tension is the horizontal tension plus the weight of cable hanging below that
		/// support, H + w·Dl.
		/// </summary>
		public void ComputeTl()
		{
			if (double.IsNaN(H) == true) { throw new Exception("Value of Catenary.H is not set."); }
			if (double.IsNaN(Dl) == true) { throw new Exception("Value of Catenary.Dl is not set."); }
			if (double.IsNaN(w) == true) { throw new Exception("Value of Catenary.w is not set."); }
			Tl = H + Dl * w;
		}
		public void ComputeTr()
		{
			if (double.IsNaN(H) == true) { throw new Exception("Value of Catenary.H is not set."); }
			if (double.IsNaN(Dr) == true) { throw new Exception("Value of Catenary.Dr is not set."); }
			if (double.IsNaN(w) == true) { throw new Exception("Value of Catenary.w is not set."); }
			Tr = H + Dr * w;
		}
		/// <summary>
		/// The mean of the two end tensions less half of w·D. ComputeSagBasedOnCableLength reads
		/// this value.
		/// </summary>
		public void ComputeTav()
		{
			if (double.IsNaN(D) == true) { throw new Exception("Value of Catenary.D is not set."); }
			if (double.IsNaN(w) == true) { throw new Exception("Value of Catenary.w is not set."); }
			if (double.IsNaN(Tl) == true) { throw new Exception("Value of Catenary.Tl is not set."); }
			if (double.IsNaN(Tr) == true) { throw new Exception("Value of Catenary.Tr is not set."); }
			Tav = 0.5f * (Tl + Tr) - 0.5f * D * w;
		}
		/// <summary>
		/// Builds the height from a base of −(h + min(Dl, Dr)) plus a cosh-shaped rise measured
		/// from the low point. The rise is 0 at the low point and Dl or Dr at the support.
		/// Positions outside the span are clamped to it.
		/// </summary>
		public Double YatX(Double pX)
		{
			//This gives the elevation in feet
			//not elevation on the sag
			//using feet to save us some work later

			if (double.IsNaN(Xl) == true) { throw new Exception("Value of Catenary.Xl is not set."); }
			if (double.IsNaN(Xr) == true) { throw new Exception("Value of Catenary.Xr is not set."); }
			if (double.IsNaN(Dl) == true) { throw new Exception("Value of Catenary.Dl is not set."); }
			if (double.IsNaN(Dr) == true) { throw new Exception("Value of Catenary.Dr is not set."); }
			PPLMain.DebugAssert(Math.Abs(Xl + Xr - S) < 0.1, "Assert Fails", "YatX", 428);

			Double mElevation = 0.0f;

			Double mReturnSag = 0.0f;
			Double mSagCalc = mElevation - (h + Math.Min(Dl, Dr));

			// Right of the low point, the rise is scaled by Xr and Dr. Using the earlier numbers
			// (Dl=5, Dr≈0.556), pX=200 gives −10.556 + 0.556 = −10.
			if (pX > Xl)
			{
				Double mCoshMidSpan = Math.Cosh(Math.PI) - Math.Cosh(0.0f);
				Double mCosh0 = Math.Cosh(0.0f);
				PPLMain.DebugAssert(pX - Xl <= Xr + .1, "Assert Fails", "YatX", 440);
				PPLMain.DebugAssert(pX - Xl >= -.1, "Assert Fails", "YatX", 441);
				Double isX = (Math.Cosh(Math.Max(0.0f, Math.Min(pX - Xl, Xr)) * Math.PI / Xr) - mCosh0) / mCoshMidSpan * Dr;
				mReturnSag = mSagCalc + isX;
			}
			else if (pX <= Xl)
			{
				Double mCoshMidSpan = Math.Cosh(Math.PI) - Math.Cosh(0.0f);
				Double mCosh0 = Math.Cosh(0.0f);
				PPLMain.DebugAssert(Xl - pX <= Xl + .1, "Assert Fails", "YatX", 456);
				PPLMain.DebugAssert(Xl - pX >= -.1, "Assert Fails", "YatX", 457);
				Double isX = (Math.Cosh(Math.Max(0.0f, Math.Min(Xl - pX, Xl)) * Math.PI / Xl) - mCosh0) / mCoshMidSpan * Dl;
				mReturnSag = mSagCalc + isX;
			}
			// A negative height difference on the span is added once more to the result.
			if (cReferenceToPPLSpan.DeltaHeightFt < 0.0f) { mReturnSag += cReferenceToPPLSpan.DeltaHeightFt; }
			return (mReturnSag);
		}
	}
}
