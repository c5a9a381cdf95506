/*
 * Tests how RulerViewInfo.UpdateTicks lays out ticks from a length, a zoom factor and a metric
 * flag, and how GuideMarkService places and removes a band's guide mark. Offsets use 96 units per
 * inch, so 96/2.54 units make one centimetre.
 */
using System;
using System.Linq;
using DevExpress.Xpf.ReportDesigner.Native;
using DevExpress.Xpf.ReportDesigner.RulerController;
using DevExpress.Xpf.ReportDesigner.Services;
using DevExpress.Xpf.ReportDesigner.Services.Native;
using Xunit;

namespace Tests.Designer {
	public class RulerTests {
		/// <summary>
		/// Gives a fixed zoom; its changed event drops subscribers because the value never changes
		/// during a test.
		/// </summary>
		class FixedZoom : IZoomFactorProvider {
			public double ZoomFactor { get; set; }
			public event EventHandler ZoomFactorChanged { add { } remove { } }
		}

		/// <summary>
		/// Offsets are doubles, so they match within 1e-6; Single fails when no tick, or more than
		/// one, sits at that offset.
		/// </summary>
		static Tick TickAt(RulerViewInfo viewInfo, double offset) {
			return viewInfo.ScaleViewInfo.Source.Single(x => Math.Abs(x.Offset - offset) < 1e-6);
		}

		[Fact]
		public void InchRulerAtActualSizeMarksEighthsHalvesAndNumbersAlongThePage() {
			var viewInfo = new RulerViewInfo();
			viewInfo.UpdateTicks(816d, 1d, false);
			// Ticks every 12 units are eighths of an inch: 816 / 12 = 68 intervals, which gives 69
			// ticks counting both ends.
			Assert.Equal(69, viewInfo.ScaleViewInfo.Source.Count);
			Assert.Equal(TickType.MeasureUnitTick, TickAt(viewInfo, 0d).TickType);
			Assert.Equal(TickType.StandardTick, TickAt(viewInfo, 12d).TickType);
			Assert.Equal(TickType.HalfMeasureUnitTick, TickAt(viewInfo, 48d).TickType);
			Assert.Equal("1", TickAt(viewInfo, 96d).Text);
			Assert.Equal(TickType.MeasureUnitTextTick, TickAt(viewInfo, 96d).TickType);
			Assert.Equal(816d, viewInfo.ScaleViewInfo.Source.Last().Offset, 6);
		}

		[Fact]
		public void ZoomScalesTheTicksAndThinsThemWhenTheyCrowd() {
			var viewInfo = new RulerViewInfo();
			viewInfo.UpdateTicks(816d, 0.25d, false);
			// At quarter zoom an inch spans 24 units, so a tick at 12 marks a half inch and 48 is
			// numbered as the second inch.
			Assert.Equal(35, viewInfo.ScaleViewInfo.Source.Count);
			Assert.Equal(TickType.HalfMeasureUnitTick, TickAt(viewInfo, 12d).TickType);
			Assert.Equal(TickType.MeasureUnitTick, TickAt(viewInfo, 24d).TickType);
			Assert.Equal("2", TickAt(viewInfo, 48d).Text);
		}

		[Fact]
		public void MetricRulerNumbersCentimetres() {
			var viewInfo = new RulerViewInfo();
			viewInfo.UpdateTicks(378d, 1d, true);
			Assert.Equal(81, viewInfo.ScaleViewInfo.Source.Count);
			// 378 units is about ten centimetres (378 / 37.795 ≈ 10.0), so numbering ends at "10".
			Assert.Equal("1", TickAt(viewInfo, 96d / 2.54d).Text);
			Assert.Equal("10", viewInfo.ScaleViewInfo.Source.Last().Text);
		}

		[Fact]
		public void EmptyPageHasNoTicks() {
			var viewInfo = new RulerViewInfo();
			viewInfo.UpdateTicks(816d, 1d, false);
			// The second call replaces the earlier ticks rather than adding to them, so a zero
			// length leaves none.
			viewInfo.UpdateTicks(0d, 1d, false);
			Assert.Empty(viewInfo.ScaleViewInfo.Source);
		}

		[Fact]
		public void GuideMarkFollowsTheBandEdgeAtTheZoomAndGoesAwayAfterTheResize() {
			var viewInfo = new GuideMarkViewInfo();
			var zoom = new FixedZoom { ZoomFactor = 1.5d };
			var service = new GuideMarkService(viewInfo, zoom);
			var band = new NameDetailPathPair("Detail", "");
			// Drawing twice for the same band replaces the mark: offset 20 at zoom 1.5 becomes 30.
			service.DrawGuideMark(band, 10.4d);
			service.DrawGuideMark(band, 20d);
			Assert.Equal(30d, viewInfo.Source.Single().OffsetY);
			service.HideGuideMark(band);
			Assert.Empty(viewInfo.Source);
			Assert.Throws<NullReferenceException>(() => service.HideGuideMark(band));
		}
	}
}
