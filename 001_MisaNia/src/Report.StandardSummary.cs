/*
 * Builds the summary table at the top of a pole report: a grid of label/value pairs in which each
 * value cell is right-aligned and yellow. StandardSummaryTable picks a material or construction
 * pair from the pole's runtime type. It then adds six eight-cell rows from ReportParameters and,
 * when the main structure stands on a ground line, a latitude/longitude/elevation row. Finally it
 * boxes the table and finalizes it. CreateTable must run before the AddRow calls, because they
 * fill cCurrentTable, and the box must be drawn only after the last row exists.
 */
#pragma warning disable 1591 // Missing XML comment for publicly visible type or member 'Name'

namespace MisaNia
{
	using System.Linq;
	using LanlaNex;
	using static LanlaNex.ReportItems;
	using System;
	using PPL_CorvusImageViewer;
	
	using MigraDocCore.DocumentObjectModel;
	using MigraDocCore.DocumentObjectModel.Tables;
	using MigraDocCore.DocumentObjectModel.Shapes;
	using MigraDocCore.Rendering;
	using Font = MigraDocCore.DocumentObjectModel.Font;

	public partial class Report : LanlaNex.ReportTemplate
    {	
		#region Writing Tools
				
		/// <summary>
		/// Most values come from ReportParameters. pPole is used only for its type and its "Mount"
		/// value. The location row reads cPPLMain's main structure, not pPole.
		/// </summary>
		private void StandardSummaryTable ( ReportParameters ReportParameters , PPLPole pPole )
		{
			string sTemp1 ;
			string sTemp2 ;

			// These defaults stay in place when pPole matches none of the four type checks below.
			// Otherwise the first matching branch replaces both the label and the value.
			sTemp1 = "Species:" ;
			sTemp2 = ReportParameters.Pole_Species ;

			if ( pPole is PPLConcretePole )
			{
				sTemp1 = "Material:" ;
				sTemp2 = "Concrete" ;
			}
			else if ( pPole is PPLCompositePole )
			{
				sTemp1 = "Material:" ;
				sTemp2 = "Composite (" ;
				
				// A composite pole's value reads "Composite (" followed by its Mount value and
				// ")". The steel branch builds "Steel (...)" the same way.
				sTemp2 += pPole.GetValueAndConvertToString ( "Mount" ) + ")" ;
			}
			else if ( pPole is PPLSegmentedPole )
			{
				sTemp1 = "Construction:" ;
				sTemp2 = "Segmented" ;
			}
			else if ( pPole is PPLSteelPole )
			{
				sTemp1 = "Material:" ;
				sTemp2 = "Steel (" ;
				
				sTemp2 += pPole.GetValueAndConvertToString ( "Mount" ) + ")" ;
			}
			
			// Every row's cell spans add up to the 24 passed here, for example 2+4+4+2+3+3+3+3 in
			// the first row. Widening one cell means narrowing another in the same row.
			CreateTable ( ReportFont.cPageWidth , 24 ) ;
			// Clone gives the table its own font object rather than the shared SmallFont instance.
			cCurrentTable.Format.Font = SmallFont.Clone() ;
			
			//Column Width 1: "Pole Num:", left aligned		 0
			//Column Width 2: number left Align				 1
			//Column Width 3: "Pole Length / Class:"		 2
			//Column Width 4: number Right Align			 3
			//Column Width 5: "Code:"						 4
			//Column Width 6: Code#	Right Align				 5
			//Column Width 7: "Structure Type:"				 6
			//Column Width 8: structureType	Right Align		 7
			AddRow ( new CellDefinition [ 8 ]
				{
					Cell ( "Pole Num: " , 2 , JustifyLeft ) ,
					CellStrictString ( ReportParameters.Pole_ID , 4 , Yellow , JustifyRight ) ,
					Cell ( "Pole Length / Class:" , 4 , JustifyLeft ) ,
					CellStrictString ( ReportParameters.Pole_Actual_length.ToString("0.###") + " / " + ReportParameters.Pole_Class , 2 , Yellow , JustifyRight ) ,
					Cell ( "Code:" , 3 , JustifyLeft ) , 
					Cell ( ReportParameters.Pole_Code , 3 , Yellow , JustifyRight ) , 
					CellStrictString ( "Structure Type:" , 3 , JustifyLeft ) ,
					Cell ( ReportParameters.Pole_Structure_Type , 3 , Yellow , JustifyRight )
				} ) ;
			
			// This row shows the material or construction pair chosen at the top of the method.
			AddRow ( new CellDefinition [ 8 ]
				{
					Cell ( ReportParameters.Pole_Aux_Data_1_Label , 3 , JustifyLeft ) , 
					CellStrictString ( ReportParameters.Pole_Aux_Data_1 , 3 , Yellow , JustifyRight ) , 
					Cell ( sTemp1 , 2 , JustifyLeft ) , 
					Cell ( sTemp2 , 4 , Yellow , JustifyRight ) , 
					Cell ( "NESC Rule:" , 3 , JustifyLeft ) ,
					CellStrictString ( ReportParameters.Pole_NESC_Rule , 3 , Yellow , JustifyRight ) , 
					Cell ( "Status:" , 1 , JustifyLeft ) ,
					Cell ( ReportParameters.Sum_Pole_Status , 5 , Yellow , JustifyRight )
				} ) ;
			
			AddRow ( new CellDefinition [ 8 ]
				{
					Cell ( ReportParameters.Pole_Aux_Data_2_Label , 3 , JustifyLeft ) , 
					CellStrictString ( ReportParameters.Pole_Aux_Data_2 , 3 , Yellow , JustifyRight ) , 
					Cell ( "Setting Depth (" + ReportParameters.Units_Len_Large_Abrev + "):" , 4 , JustifyLeft ) ,
					Cell ( ReportParameters.Pole_SettingDepth.ToString("0.00") , 2 , Yellow , JustifyRight ) ,
					Cell ( "Contstruction Grade:" , 4 , JustifyLeft ) , 
					Cell ( ReportParameters.Pole_Construction_Grade , 2 , Yellow , JustifyRight ) , 
					Cell ( "Pole Strength Factor:" , 4 , JustifyLeft ) ,
					Cell ( ReportParameters.Pole_Strength_Factor.ToString("0.00") , 2 , Yellow , JustifyRight )
				} ) ;
			
			AddRow ( new CellDefinition [ 8 ]
				{
					Cell ( ReportParameters.Pole_Aux_Data_3_Label , 3 , JustifyLeft ) ,
					CellStrictString ( ReportParameters.Pole_Aux_Data_3 , 3 , Yellow , JustifyRight ) , 
					Cell ( "G/L Circumference (" + ReportParameters.Units_Len_Small_Abrev + "):" , 4 , JustifyLeft ) ,
					Cell ( ReportParameters.Pole_Circum_GL_Applied.ToString("0.00") , 2 , Yellow , JustifyRight ) ,
					Cell ( "Loading District:" , 4 , JustifyLeft ) , 
					Cell ( ReportParameters.Pole_Loading_District , 2 , Yellow , JustifyRight ) , 
					Cell ( "Transverse Wind LF:" , 4 , JustifyLeft ) ,
					Cell ( ReportParameters.Pole_Transverse_Wind_Load_Factor.ToString("0.00") , 2 , Yellow , JustifyRight )
				} ) ;
			
			AddRow ( new CellDefinition [ 8 ]
				{
					Cell ( ReportParameters.Pole_Aux_Data_4_Label , 3 , JustifyLeft ) ,
					CellStrictString ( ReportParameters.Pole_Aux_Data_4 , 3 , Yellow , JustifyRight ) , 
					Cell ( "G/L Fiber Stress (" + ReportParameters.Units_Press_Small + "):" , 4 , JustifyLeft ) ,
					Cell ( ReportParameters.Pole_Fiber_MOR_At_GL.ToString("N0") , 2 , Yellow , JustifyRight ) , 
					Cell ( "Ice Thickness (" + ReportParameters.Units_Len_Tiny_Abrev + "):" , 4 , JustifyLeft ) , 
					Cell ( ReportParameters.Pole_Ice_Thickness.ToString("0.00") , 2 , Yellow , JustifyRight ) , 
					Cell ( "Wire Tension LF:" , 4 , JustifyLeft ) , 
					Cell ( ReportParameters.Pole_Wire_Tension_Load_Factor.ToString("0.00") , 2 , Yellow , JustifyRight )
				} ) ;

			AddRow ( new CellDefinition [ 8 ]
				{
					Cell ( ReportParameters.Pole_Aux_Data_5_Label , 3 , JustifyLeft ) ,
					CellStrictString ( ReportParameters.Pole_Aux_Data_5 , 3 , Yellow , JustifyRight ) , 
					Cell ( "Allowable Stress (" + ReportParameters.Units_Press_Small + "):" , 4 , JustifyLeft ) , 
					Cell ( ReportParameters.Pole_Allowable_Stress_GL.ToString("N0") , 2 , Yellow , JustifyRight ) ,
					Cell ( "Wind Speed (" + ReportParameters.Units_Vel_Abrev + "):" , 4 , JustifyLeft ) ,
					Cell ( ReportParameters.Pole_Wind_Speed_Applied.ToString("0.00") , 2 , Yellow , JustifyRight ) , 
					Cell ( "Vertical LF:" , 4 , JustifyLeft ) ,
					Cell ( ReportParameters.Pole_Vertical_Load_Factor.ToString("0.00") , 2 , Yellow , JustifyRight )
				} ) ;
			
			//NOTE: There is no 250C Max Wind Speed in kmph
			//So, this code is a little extra invovled to get it;
			string sTemp3 ;
			// sTemp3 and sTemp4 start empty. For any other NESC rule, the last two cells of the
			// next row are left blank.
			string sTemp4 ;
			string sTemp ;
			double dTemp ;
			sTemp3 = string.Empty ;
			sTemp4 = string.Empty ;
			// The rule text is upper-cased first, so a lower-case "250c" still matches. Rule 250D
			// also shows the 250C maximum wind.
			sTemp = ReportParameters.Pole_NESC_Rule.ToUpper() ;
			if ( sTemp.Contains ( "250C" ) || sTemp.Contains ( "250D" ) ) 
			{
				sTemp3 = "Max 250C Wind (" + ReportParameters.Units_Vel_Abrev + ")" ;
				dTemp = ReportParameters.Pole_Rule_250C_Max_Wind_Speed ;
				// The unit text is trimmed and upper-cased before the compare, so " kph" matches.
				// Only "KPH" triggers the conversion from miles per hour; any other velocity unit
				// prints the stored value unchanged. "0.##" drops trailing zeros, so 30 prints as
				// "30", and 60 converted to about 96.56064 prints as "96.56".
				if ( ReportParameters.Units_Vel_Abrev.ToUpper().Trim() == "KPH" )
				{
					sTemp4 = PPLGridModel.Attribute.MilesPerHourToKilometersPerHour(dTemp).ToString ( "0.##" ) ;
				}
				else
				{
					sTemp4 = dTemp.ToString ( "0.##" ) ;
				}
			}
			
			
			//Column Width 1: "Auxiliary Data:", left aligned		 0
			//Column Width 2: "Data as string" Right Align			 1
			//Column Width 3: "Fiber S.R:"							 2
			//Column Width 4: "on off'					 Right Align 3
			//Column Width 5: "Wind Pressure:"						 4
			//Column Width 6: "11.43								 5
			//Column Width 7: "Max 250C Wind (MPH):"				 6
			//Column Width 8: "30.00" Right ALign					 7
			AddRow ( new CellDefinition [ 8 ]
				{
					Cell ( ReportParameters.Pole_Aux_Data_6_Label , 3 , JustifyLeft ) , 
					CellStrictString ( ReportParameters.Pole_Aux_Data_6 , 3 , Yellow , JustifyRight ) , 
					Cell ( "Fiber Stress Ht. Reduc:" , 4 , JustifyLeft ) , 
					Cell ( ReportParameters.Pole_ANSI_FSR_Applied , 2 , Yellow , JustifyRight ) ,
					Cell ( "Wind Pressure (" + ReportParameters.Units_Press_Large + "):" , 4 , JustifyLeft ) , 
					Cell ( ReportParameters.Pole_Wind_Pressure.ToString("0.00") , 2 , Yellow , JustifyRight ) , 
					Cell ( sTemp3 , 4 , JustifyLeft ) ,
					Cell ( sTemp4 , 2 , Yellow , JustifyRight )
				} ) ;
		
			// Without a main structure, or when its parent is not a ground line, no location row
			// is added and the table ends after six rows.
			PPLPole Structure = cPPLMain.GetMainStructure() ;
			if ( Structure != null )
			{
				if ( Structure.Parent is PPLGroundLine )
				{
					// The pole's coordinate is copied into a temporary GeoLocation, and its
					// Latitude, Longitude and Elevation fill the cells. The using block disposes
					// it once the row is added.
					using ( GeoLocation L = new GeoLocation () )
					{
						L.cCoordinate.Copy ( ( Structure.Parent as PPLGroundLine ).cPoleLocation ) ;
						
						// This row has six cells, whose spans 3+6+3+6+3+3 still total 24.
						AddRow ( new CellDefinition [ 6 ]
							{
								Cell ( "Latitude:" , 3 , JustifyLeft ) ,
								Cell ( L.Latitude , 6 , Yellow , JustifyRight ) , 
								Cell ( "Longitude:" , 3 , JustifyLeft ) , 
								Cell ( L.Longitude , 6 , Yellow , JustifyRight ) , 
								Cell ( "Elevation:" , 3 , JustifyLeft ) , 
								Cell ( L.Elevation , 3 , Yellow , JustifyRight )
							} ) ;
					}
				}
			}
			
			// Inner borders are hidden, and a single 1-point black box is drawn around the whole
			// table. SetEdge reads the current column and row counts, so a row added after this
			// line would fall outside the box.
			cCurrentTable.Borders.Visible = false ;
			cCurrentTable.SetEdge ( 0 , 0 , cCurrentTable.Columns.Count , cCurrentTable.Rows.Count , MigraDocCore.DocumentObjectModel.Tables.Edge.Box , MigraDocCore.DocumentObjectModel.BorderStyle.Single , MigraDocCore.DocumentObjectModel.Unit.FromPoint(1)  , Colors.Black ) ;
			cCurrentTable.BottomPadding = Unit.FromInch ( 0.03 ) ;
			cCurrentTable.TopPadding = Unit.FromInch ( 0.03 ) ;
			FinalizeTable ( 20) ;
			// The empty paragraph in the document's last section puts space after the finished
			// table.
			cDocument.LastSection.AddParagraph("\n") ;			
		}

		#endregion
	}
}
