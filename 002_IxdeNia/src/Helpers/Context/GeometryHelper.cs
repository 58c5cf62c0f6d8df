/*
 * Builds a closed, filled WPF path for a rectangle with four separately rounded corners, where
 * each radius is reduced by half the border thickness on the sides it touches. The static method
 * first clamps the radii and offsets. It then places one rectangle per corner to hold that
 * corner's arc, rescales neighbouring corner rectangles that overlap, and traces arcs and straight
 * edges clockwise through them into a StreamGeometry.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;

namespace IxdeNia.Helpers.Context {
	public class GeometryHelper {
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Geometry GetRoundRectangle (Rect baseRect, Thickness thickness, CornerRadius cornerRadius)
		{
			double innerLeftOffset;
			double innerTopOffset;
			double innerRightOffset;
			double innerBottomOffset;

			Rect tlRect;
			Rect trRect;
			Rect brRect;
			Rect blRect;

			StreamGeometry geometry;

			// Radii below double.Epsilon, negative ones included, become exactly zero, so the arc
			// sizes below start from non-negative values.
			if (cornerRadius.TopLeft < double.Epsilon)
				cornerRadius.TopLeft = 0.0;
			if (cornerRadius.TopRight < double.Epsilon)
				cornerRadius.TopRight = 0.0;
			if (cornerRadius.BottomLeft < double.Epsilon)
				cornerRadius.BottomLeft = 0.0;
			if (cornerRadius.BottomRight < double.Epsilon)
				cornerRadius.BottomRight = 0.0;

			// Half of each side's thickness is taken off the radii touching that side: a left
			// thickness of 4 and a top-left radius of 10 give an arc width of 8.
			innerLeftOffset = thickness.Left * 0.5;
			if (innerLeftOffset < double.Epsilon)
				innerLeftOffset = 0.0;

			innerTopOffset = thickness.Top * 0.5;
			if (innerTopOffset < double.Epsilon)
				innerTopOffset = 0.0;

			innerRightOffset = thickness.Right * 0.5;
			if (innerRightOffset < double.Epsilon)
				innerRightOffset = 0.0;

			innerBottomOffset = thickness.Bottom * 0.5;
			if (innerBottomOffset < double.Epsilon)
				innerBottomOffset = 0.0;

			// Each corner rectangle is sized by the arc's horizontal and vertical radius and
			// pinned to its corner of baseRect. Math.Max stops a radius smaller than the half
			// thickness from giving a negative size.
			tlRect = new Rect(baseRect.Left,
			                  baseRect.Top,
			                  Math.Max(0.0, cornerRadius.TopLeft - innerLeftOffset),
			                  Math.Max(0.0, cornerRadius.TopLeft - innerTopOffset));

			// Left is chosen so the rectangle ends on baseRect's right edge: with Right at 100,
			// radius 10 and offset 2, Left is 92 and width 8.
			trRect = new Rect(baseRect.Left + baseRect.Width - cornerRadius.TopRight + innerRightOffset,
			                  baseRect.Top,
			                  Math.Max(0.0, cornerRadius.TopRight - innerRightOffset),
			                  Math.Max(0.0, cornerRadius.TopRight - innerTopOffset));

			brRect = new Rect(baseRect.Left + baseRect.Width - cornerRadius.BottomRight + innerRightOffset,
			                  baseRect.Top + baseRect.Height - cornerRadius.BottomRight + innerBottomOffset,
			                  Math.Max(0.0, cornerRadius.BottomRight - innerRightOffset),
			                  Math.Max(0.0, cornerRadius.BottomRight - innerBottomOffset));

			blRect = new Rect(baseRect.Left,
			                  baseRect.Top + baseRect.Height - cornerRadius.BottomLeft + innerBottomOffset,
			                  Math.Max(0.0, cornerRadius.BottomLeft - innerLeftOffset),
			                  Math.Max(0.0, cornerRadius.BottomLeft - innerBottomOffset));

			// Overlapping top arcs share the width in proportion to their own widths: width 100
			// with arcs of 80 and 60 gives 57.1 and 42.9, meeting exactly. Heights stay unchanged.
			if (tlRect.Right > trRect.Left) {
				double width;

				width = tlRect.Width / (tlRect.Width + trRect.Width) * baseRect.Width;
				tlRect = new Rect(tlRect.Left,
				                  tlRect.Top,
				                  width,
				                  tlRect.Height);

				trRect = new Rect(baseRect.Left + width,
				                  trRect.Top,
				                  Math.Max(0.0, baseRect.Width - width),
				                  trRect.Height);
			}

			// The same proportional split runs down the right side, moving brRect's Top to where
			// trRect now ends.
			if (trRect.Bottom > brRect.Top) {
				double height;

				height = trRect.Height / (trRect.Height + brRect.Height) * baseRect.Height;
				trRect = new Rect(trRect.Left,
				                  trRect.Top,
				                  trRect.Width,
				                  height);

				brRect = new Rect(brRect.Left,
				                  baseRect.Top + height,
				                  brRect.Width,
				                  Math.Max(0.0, baseRect.Height - height));
			}

			// Because the checks run in sequence, brRect may already have been changed by the
			// right-side split before the bottom edge is checked.
			if (brRect.Left < blRect.Right) {
				double width;

				width = blRect.Width / (blRect.Width + brRect.Width) * baseRect.Width;
				blRect = new Rect(blRect.Left,
				                  blRect.Top,
				                  width,
				                  blRect.Height);

				brRect = new Rect(baseRect.Left + width,
				                  brRect.Top,
				                  Math.Max(0.0, baseRect.Width - width),
				                  brRect.Height);
			}

			if (blRect.Top < tlRect.Bottom) {
				double height;

				height = tlRect.Height / (tlRect.Height + blRect.Height) * baseRect.Height;
				tlRect = new Rect(tlRect.Left,
				                  tlRect.Top,
				                  tlRect.Width,
				                  height);

				blRect = new Rect(blRect.Left,
				                  baseRect.Top + height,
				                  blRect.Width,
				                  Math.Max(0.0, baseRect.Height - height));
			}

			geometry = new StreamGeometry();

			using (StreamGeometryContext context = geometry.Open()) {
				// The figure starts where the top-left arc meets the left edge and is closed, so
				// the last arc is joined back to this point.
				context.BeginFigure(tlRect.BottomLeft, true, true);

				// Each arc is small and clockwise, with the corner rectangle's size as its radii,
				// so it covers one quarter ellipse between opposite corners of that rectangle.
				context.ArcTo(tlRect.TopRight,
				              tlRect.Size,
				              0.0,
				              false,
				              SweepDirection.Clockwise,
				              true,
				              true);

				// After an overlap split this top edge has zero length, because tlRect.Right
				// equals trRect.Left.
				context.LineTo(trRect.TopLeft, true, true);

				context.ArcTo(trRect.BottomRight,
				              trRect.Size,
				              0.0,
				              false,
				              SweepDirection.Clockwise,
				              true,
				              true);

				context.LineTo(brRect.TopRight, true, true);

				context.ArcTo(brRect.BottomLeft,
				              brRect.Size,
				              0.0,
				              false,
				              SweepDirection.Clockwise,
				              true,
				              true);

				context.LineTo(blRect.BottomRight, true, true);

				context.ArcTo(blRect.TopLeft,
				              blRect.Size,
				              0.0,
				              false,
				              SweepDirection.Clockwise,
				              true,
				              true);
			}

			return geometry;
		}
	}
}
