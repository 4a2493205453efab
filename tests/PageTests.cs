using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using Emulator;
using Xunit;

namespace Tests
{
	// What the page does, through App and the page as the emulator starts them. One class, so that the
	// phone's shared state is used by one test at a time.
	public class PageTests
	{
		static Phone Start()
		{
			// Eighty frames give the state the start test checks, with picture 2 in the middle.
			var phone = new Phone();
			phone.Run("frames 80");
			return phone;
		}

		// Each line, then one frame
		static string Step(Phone phone, params string[] lines)
		{
			foreach(string line in lines)
				phone.Run(line);
			return phone.Run("frames 1");
		}

		/// <summary>
		/// The midpoint of the projected top-left and bottom-right corners.
		/// </summary>
		static Point Centre(Phone phone, int picture)
		{
			var (topLeft, bottomRight) = phone.Corners(picture);
			return new Point((topLeft.X + bottomRight.X)/2, (topLeft.Y + bottomRight.Y)/2);
		}

		// Centred on the viewport's middle within 8 px, upright and not mirrored
		static void AssertInTheMiddle(Phone phone, int picture)
		{
			var (topLeft, bottomRight) = phone.Corners(picture);
			// 400 ± 8 and 195.5 ± 8, the middle of an 800 by 391 viewport.
			Assert.InRange(Centre(phone, picture).X, 392, 408);
			Assert.InRange(Centre(phone, picture).Y, 187.5, 203.5);
			Assert.True(topLeft.X < bottomRight.X && topLeft.Y < bottomRight.Y);
		}

		/// <summary>
		/// The screen has one line per picture, so four matches mean every picture has that look.
		/// </summary>
		static void AssertAll(string screen, string look) => Assert.Equal(4, Regex.Matches(screen, look).Count);

		[Fact]
		public void StartShowsThePickedPhotoInTheMiddleBesideItsNeighbours()
		{
			var phone = new Phone();
			string screen = phone.Run("frames 80");
			AssertInTheMiddle(phone, 2);
			// Picture 0 lies left of picture 2, which lies left of picture 3.
			Assert.True(Centre(phone, 0).X < Centre(phone, 2).X && Centre(phone, 2).X < Centre(phone, 3).X);
			AssertAll(screen, "opacity 1 blended");
			Assert.EndsWith("menu: 116x87 116x87 116x87 116x87\nbutton: Start sensor ▼\nidle detection: Enabled", screen);
		}

		[Fact]
		public void DragFollowsTheFingerThenCarriesOnPastTheLift()
		{
			var phone = Start();
			phone.Run("down 300 200");
			double left = 0;
			for(int i = 1; i <= 25; i++)
			{
				// While a finger drags, every picture is shown at 0.75 opacity with no mask.
				AssertAll(Step(phone, $"move {300 + 10*i} 200"), "opacity 0.75 plain");
				// From the 17th move on, the view follows the finger directly
				if(i >= 17)
					Assert.InRange(phone.Corners(2).TopLeft.X - left, 8, 12);
				left = phone.Corners(2).TopLeft.X;
			}
			// Lifted 250 px right of the press, the same place as the last move.
			phone.Run("up 550 200");
			AssertAll(phone.Run("frames 150"), "opacity 1 blended");
			// After the lift the view keeps going the way of the drag for more than 5 px.
			Assert.True(phone.Corners(2).TopLeft.X > left + 5);
		}

		[Fact]
		public void DragDownStopsAtThePitchLimit()
		{
			var phone = Start();
			phone.Run("down 300 0");
			for(int i = 1; i <= 17; i++)
				Step(phone, $"move 300 {10*i}");
			double top = phone.Corners(2).TopLeft.Y;
			// Jumps far past the limit; the next move, 30 px further, must change nothing.
			Step(phone, "move 300 1170");
			double limit = phone.Corners(2).TopLeft.Y;
			Step(phone, "move 300 1200");
			Assert.True(limit > top);
			Assert.Equal(limit, phone.Corners(2).TopLeft.Y);
		}

		[Fact]
		public void PinchZoomsWithinTheFieldOfViewLimits()
		{
			var phone = Start();
			double Width() => phone.Corners(2).BottomRight.X - phone.Corners(2).TopLeft.X;
			double Pinch(string scale, int steps)
			{
				for(int i = 0; i < steps; i++)
					Step(phone, "pinch " + scale);
				return Width();
			}
			double start = Width();
			// A scale of 0 leaves the width as it is.
			Assert.Equal(start, Pinch("0", 1));
			Assert.True(Pinch("1.1", 10) > start);
			double narrowest = Pinch("1.1", 60);
			// Once the limit is reached, more widening pinches leave the width unchanged.
			Assert.Equal(narrowest, Pinch("1.1", 10));
			double widest = Pinch("0.9", 80);
			Assert.True(widest < start);
			Assert.Equal(widest, Pinch("0.9", 10));

			phone.Run("pinchend");
			double centre = Centre(phone, 2).X;
			// After the pinch ends, a drag moves the view again.
			Step(phone, "down 300 200", "move 310 200");
			Step(phone);
			Assert.True(Centre(phone, 2).X > centre);
		}

		[Fact]
		public void ThumbnailPicksItsPhotoAndTheCameraGlidesOntoIt()
		{
			var phone = Start();
			// Lifted 159 px from the press, the finger still counts as a tap.
			phone.Run("thumb 1 100 259");
			AssertAll(phone.Run("frames 80"), "opacity 1 blended");
			AssertInTheMiddle(phone, 1);

			// A finger moved 160 px along the strip scrolls it and picks nothing
			phone.Run("thumb 0 100 260");
			phone.Run("frames 80");
			AssertInTheMiddle(phone, 1);
		}

		[Theory]
		[InlineData(1)]
		[InlineData(2)]
		public void AfterMoreThanHalfATurnAPickComesBackTheShortWay(int picture)
		{
			var phone = Start();
			phone.Run("down 300 200");
			// Seventeen 10 px moves, then two far jumps, leaving the view turned past half a turn.
			foreach(int x in Enumerable.Range(1, 17).Select(i => 300 + 10*i).Concat(new[]{1770, 1780}))
				Step(phone, $"move {x} 200");
			phone.Run("up 1780 200");
			phone.Run("frames 150");
			// Picture 2 is the one picked at the start
			phone.Run($"thumb {picture} 100 110");
			phone.Run("frames 150");
			AssertInTheMiddle(phone, picture);
		}

		[Fact]
		public void SensorButtonSteersTheViewByTilting()
		{
			var phone = Start();
			string screen = Step(phone, "button");
			Assert.EndsWith("button: Stop sensor ■\nidle detection: Disabled", screen);
			AssertAll(screen, "opacity 0.75 plain");

			Point reference = Centre(phone, 2);
			// A flat reading straight after start leaves picture 2 where it is.
			Step(phone, "tilt 0 0 -1");
			Assert.Equal(reference, Centre(phone, 2));
			Step(phone, "tilt 1 0.5 -1");
			Assert.True(Centre(phone, 2).X < reference.X);
			// Two readings tilted the other way carry the view past the reference to the right.
			Step(phone, "tilt -1 0.5 -1", "tilt -1 0.5 -1");
			Assert.True(Centre(phone, 2).X > reference.X);
			Step(phone, "tilt 0 0 -0.5");
			Assert.True(Centre(phone, 2).Y > reference.Y);
			// Thirty steep readings reach the pitch limit, so one more changes nothing.
			Step(phone, Enumerable.Repeat("tilt 0 0 20", 30).ToArray());
			Point limit = Centre(phone, 2);
			Step(phone, "tilt 0 0 20");
			Assert.Equal(limit, Centre(phone, 2));

			screen = Step(phone, "button");
			Assert.EndsWith("button: Start sensor ▼\nidle detection: Enabled", screen);
			AssertAll(screen, "opacity 1 blended");
			// With the sensor stopped, readings no longer reach the page.
			Step(phone, "tilt 1 0.5 -1");
			Assert.Equal(limit, Centre(phone, 2));
		}
	}
}
