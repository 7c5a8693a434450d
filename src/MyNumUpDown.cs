/*
 * A NumericUpDown that, while a linked combo box reads BOOL, first aligns a value that is not a
 * multiple of 32 and then takes the normal step.
 */
using System.Windows.Forms;


namespace BradeVel.Drivers.ROC_ETIP
{
  public class MyNumUpDown : NumericUpDown
  {
    //A data type must be specified in case BOOL is chosen.

    private ComboBox dtCombo;

    public MyNumUpDown()
    {
      dtCombo = null;
    }

    public void SetDTCombo( ComboBox combo )
    {
      dtCombo = combo;
    }

    public override void UpButton()
    {
      // SetDTCombo must be called before any button press, since dtCombo starts null.
      if( dtCombo.Text == "BOOL" )
      {
        int number = (int)Value / 32;

        if( number * 32 != Value )
        {
          Value = number * 32;
        }
      }
      base.UpButton();
    }

    public override void DownButton()
    {
      if( dtCombo.Text == "BOOL" )
      {
        int number = (int)Value / 32;

        if( number * 32 != Value )
        {
          if( number * 32 >= int.MaxValue - 32 )
          {
            Value = number * 32;
          }
          else
          {
            // Down rounds up first, so 45 becomes 64 and the base step then lowers it; Up instead
            // rounds 45 down to 32.
            Value = (number + 1) * 32;
          }
        }
      }
      base.DownButton();
    }
  }
}
