//---------------------------------------------------------------------------

namespace System.Windows.ExtControls
{
  public static class MathUtils
  {
    public static int RoundDoubleToInt(double value)
    {
      return (int) Math.Round(value);
    }
  }
}
