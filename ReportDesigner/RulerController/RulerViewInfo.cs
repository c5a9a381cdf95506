using System.ComponentModel;
using System.Windows;
using DevExpress.Xpf.ReportDesigner.Native;

namespace DevExpress.Xpf.ReportDesigner.RulerController {
	/// <summary>
	/// What a ruler shows: the ticks of its scale and where the page starts along the ruler.
	/// </summary>
	public class RulerViewInfo : INotifyPropertyChanged {
		const double MinTickDistance = 4d;
		const double MinTextDistance = 30d;
		double offset;

		public RulerViewInfo() {
			ScaleViewInfo = new ScaleViewInfo();
		}
		public ScaleViewInfo ScaleViewInfo { get; private set; }
		/// <summary>
		/// The page edge in the ruler's own pixels.
		/// </summary>
		public double Offset {
			get { return offset; }
			set {
				if(offset == value)
					return;
				offset = value;
				if(PropertyChanged != null)
					PropertyChanged(this, new PropertyChangedEventArgs("Offset"));
			}
		}
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Refills the ticks for a page length given in unzoomed pixels. A unit is split into 8, 4, 2
		/// or 1 parts, the finest whose ticks stay MinTickDistance apart; every labelStep-th unit is
		/// numbered, so that numbers stay MinTextDistance apart. The other whole units get a long tick.
		/// </summary>
		public void UpdateTicks(double pageLength, double zoomFactor, bool isMetric) {
			ScaleViewInfo.Source.Clear();
			double lengthInUnits = isMetric ? ConvertHelper.DeviceIndependentPixelToCm(pageLength) : ConvertHelper.DeviceIndependentPixelToInch(pageLength);
			double pixelsPerUnit = ConvertHelper.PixelsPerMeasureUnit(new Size(lengthInUnits, 0), new Size(pageLength * zoomFactor, 0));
			if(pixelsPerUnit <= 0)
				return;
			int parts = 8;
			while(parts > 1 && pixelsPerUnit / parts < MinTickDistance)
				parts /= 2;
			int labelStep = 1;
			while(pixelsPerUnit * labelStep < MinTextDistance)
				labelStep *= 2;
			int count = (int)(lengthInUnits * parts + 1e-6);
			for(int i = 0; i <= count; i++) {
				int unit = i / parts;
				int part = i % parts;
				TickType tickType = part != 0 ? (part * 2 == parts ? TickType.HalfMeasureUnitTick : TickType.StandardTick) :
					unit != 0 && unit % labelStep == 0 ? TickType.MeasureUnitTextTick : TickType.MeasureUnitTick;
				ScaleViewInfo.Source.Add(new Tick(i * pixelsPerUnit / parts, tickType, tickType == TickType.MeasureUnitTextTick ? unit.ToString() : null));
			}
		}
	}
}
