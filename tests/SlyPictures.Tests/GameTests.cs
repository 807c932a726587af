/*
 * Plays the sliding-piece game through its main form and inspects Game15Field, whose private
 * fields Ui reads and writes by reflection. StartPlaying queues an OK for the trial dialog before
 * starting, so each test begins at the game itself. Tap turns cell coordinates into the pixel at a
 * piece's middle. Numbers returns the game's own board array, so writing into it changes the game.
 * Boards are indexed [x, y], and the blank holds the highest number, n*n.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SlyPictures.Tests
{
	public class GameTests
	{
		/// <summary>
		/// Starts the program past the trial dialog.
		/// </summary>
		internal static frmMain StartPlaying()
		{
			Ui.Answer(trial => Ui.Click(trial, "cmdOK"));
			return Ui.Start();
		}

		internal static Game15Field Field(frmMain main)
		{
			return Ui.Get<Game15Field>(main, "gameField");
		}

		internal static int[,] Numbers(Game15Field field)
		{
			return Ui.Get<int[,]>(field, "fieldNumbers");
		}

		/// <summary>
		/// Taps the middle of the piece at (x, y).
		/// </summary>
		internal static void Tap(frmMain main, int x, int y)
		{
			// A piece's side in pixels is the field's side over the pieces per row: with a
			// 240-pixel field and 4 pieces, side is 60 and cell (2, 3) is tapped at (150, 210).
			int side = Field(main).FieldSize / Ui.Get<int>(main, "xySize");
			Ui.Tap(main, x * side + side / 2, y * side + side / 2);
		}

		static void Press(Control focused, Keys key, int times)
		{
			for(int i = 0; i < times; i++)
			{
				Ui.KeyIn(focused, key);
			}
		}

		/// <summary>
		/// With the blank in the bottom-right cell, a layout can be solved when the pieces read in
		/// row order make an even number of inversions.
		/// </summary>
		static bool Solvable(int[,] numbers)
		{
			int n = numbers.GetLength(0);
			int inversions = 0;
			// Cells are walked in row order, index i at column i % n and row i / n, leaving out
			// the last cell, which is why the blank must stand there; on 3×3 with 1 to 8 in order
			// there are no inversions, while swapping 7 and 8 gives one, an odd count, so that
			// layout fails.
			for(int i = 0; i < n * n - 1; i++)
			{
				for(int j = i + 1; j < n * n - 1; j++)
				{
					if(numbers[j % n, j / n] < numbers[i % n, i / n])
					{
						inversions++;
					}
				}
			}
			return numbers[n - 1, n - 1] == n * n && inversions % 2 == 0;
		}

		[Fact]
		public void ATapStartsASolvableGameWhereOnlyTheBlanksNeighboursMove()
		{
			Ui.FreshInstall();
			Ui.Run(() =>
			{
				frmMain main = StartPlaying();
				Game15Field field = Field(main);
				Tap(main, 0, 0);
				Assert.True(field.GameIsStarted);
				Assert.Equal("Time: 0", main.lblInfo.Text);
				int[,] before = (int[,])Numbers(field).Clone();
				Assert.True(Solvable(before));
				Tap(main, 2, 2);
				Assert.Equal(before, Numbers(field));
				Tap(main, 2, 3);
				Assert.Equal(before[2, 3], Numbers(field)[3, 3]);
				// Arrows move the piece on the far side of the blank in the arrow's direction:
				// Left takes the piece at (3, 3) back to (2, 3), then Down brings the one at (3,
				// 2) into (3, 3), leaving the blank at (3, 2).
				Ui.Key(main, Keys.Left);
				Ui.Key(main, Keys.Down);
				Assert.Equal(before[3, 2], Numbers(field)[3, 3]);
				Assert.Equal(new[] { 3, 2 }, new[] { field.BlackX, field.BlackY });
				Assert.True(Ui.WaitFor(() => main.lblInfo.Text != "Time: 0"));

				// Enter pauses: the timer stops, and a tap on the blank's neighbour is ignored
				// until Enter again.
				Ui.Key(main, Keys.Enter);
				System.Windows.Forms.Timer timer = Ui.Get<System.Windows.Forms.Timer>(main, "gameTimer");
				Assert.False(timer.Enabled);
				Tap(main, 3, 3);
				Assert.Equal(new[] { 3, 2 }, new[] { field.BlackX, field.BlackY });
				Ui.Key(main, Keys.Enter);
				Assert.True(timer.Enabled);
				main.Close();
			});
		}

		[Fact]
		public void SolvingShowsTheTimeCountsItInHighScoresAndMovesToTheNextPicture()
		{
			Ui.FreshInstall();
			Ui.Run(() =>
			{
				frmMain main = StartPlaying();
				Game15Field field = Field(main);
				Tap(main, 0, 0);
				// One move from the end: the last piece stands in the bottom-right cell, left of it the blank.
				int[,] numbers = Numbers(field);
				for(int i = 0; i < 16; i++)
				{
					numbers[i % 4, i / 4] = i + 1;
				}
				numbers[2, 3] = 16;
				numbers[3, 3] = 15;
				// Only the blank's column needs setting, since the shuffle left it in the bottom
				// row; tapping the 15 at (3, 3) then completes the order.
				Ui.Set(field, "blackX", 2);
				Ui.Set(main, "gameTime", 57);
				Tap(main, 3, 3);
				Assert.Equal("Well done! Your time: 57", main.lblInfo.Text);
				Assert.Equal(2, Ui.Get<int>(main, "curPicture"));

				string scores = null;
				Ui.Answer(hs => { scores = Ui.Get<Label>(hs, "lblGame4").Text + " " + Ui.Get<Label>(hs, "lblScore4").Text; Ui.Click(hs, "cmdOK"); });
				Ui.Menu(main, "Game", "High Scores").PerformClick();
				Assert.Equal("1 57", scores);
				Tap(main, 0, 0);
				Assert.False(Field(main).LevelIsOver);
				Assert.NotSame(field, Field(main));
				main.Close();
			});
		}

		[Fact]
		public void NewGameTakesItsSizeFromTheKeysAStaticPieceThatNeverMovesAndAPictureFile()
		{
			Ui.FreshInstall();
			string picture = frmMain.strAppDir + "wide.bmp";
			using(Bitmap wide = new Bitmap(300, 200))
			{
				wide.Save(picture, ImageFormat.Bmp);
			}
			Ui.Run(() =>
			{
				frmMain main = StartPlaying();
				string themes = null;
				bool pinAtThree = true;
				Ui.Answer(ng =>
				{
					ListBox files = Ui.Get<ListBox>(ng, "lstFiles");
					foreach(object theme in Ui.Get<ListBox>(ng, "lstThemes").Items)
					{
						themes += theme;
					}
					files.SelectedItem = "wide.bmp";
					CheckBox pin = Ui.Get<CheckBox>(ng, "chkStaticBlock");
					// The size moves one step per key within bounds: two Lefts must disable the
					// pin, then seven Rights and three Lefts must give 6, which fits the range 3
					// to 9 (3 up to 9, down to 6) that the shuffle test uses.
					Press(files, Keys.Left, 2);
					pinAtThree = pin.Enabled;
					Press(files, Keys.Right, 7);
					Press(files, Keys.Left, 3);
					pin.Checked = true;
					Ui.KeyIn(files, Keys.Enter);
				});
				Ui.Menu(main, "Game", "New Game").PerformClick();
				Assert.Equal("ppc_faces", themes);
				Assert.False(pinAtThree);
				Game15Field field = Field(main);
				Assert.Equal(6, Ui.Get<int>(field, "xySize"));
				// The source is the picture's centred square: side 200, the smaller dimension,
				// starting (300 − 200) / 2 = 50 pixels in.
				Assert.Equal(new Rectangle(50, 0, 200, 200), Ui.Get<Rectangle>(field, "srcRect"));
				Assert.True(field.UseStaticPiece);

				Tap(main, 0, 0);
				int sx = field.StaticX, sy = field.StaticY;
				// The blank is moved beside the pinned piece, to its right unless the pin is in
				// the last column, 5 on this board.
				int bx = sx < 5 ? sx + 1 : sx - 1;
				field.Swap(bx, sy, field.BlackX, field.BlackY);
				int[,] before = (int[,])Numbers(field).Clone();
				Tap(main, sx, sy);
				Ui.Key(main, bx > sx ? Keys.Right : Keys.Left);
				Assert.Equal(before, Numbers(field));
				main.Close();
			});
			File.Delete(picture);
		}

		[Fact]
		public void EveryShuffleIsSolvableWithTheBlankInTheCornerAndThePinnedPieceAtHome()
		{
			int cornerPins = 0;
			// Sizes cycle 3 to 9 with a pin only from 4 up; the test needs eight pins landing at
			// (0, 0) within 600 shuffles.
			for(int i = 0; i < 600 && cornerPins < 8; i++)
			{
				int n = 3 + i % 7;
				Game15Field field = new Game15Field();
				field.FieldSize = 239;
				field.UseStaticPiece = n >= 4;
				field.InitGame(n, new Bitmap(240, 240), false);
				int[,] numbers = Numbers(field);
				Assert.True(Solvable(numbers));
				if(field.UseStaticPiece)
				{
					// The pinned piece holds its home number y * n + x + 1: at (2, 1) on 5×5 that
					// is 8.
					Assert.Equal(field.StaticY * n + field.StaticX + 1, numbers[field.StaticX, field.StaticY]);
					cornerPins += field.StaticX == 0 && field.StaticY == 0 ? 1 : 0;
				}
				Thread.Sleep(1);
			}
			Assert.Equal(8, cornerPins);
		}

		[Fact]
		public void SwapMovesOnlyAPieceBesideTheBlank()
		{
			Game15Field field = new Game15Field();
			field.FieldSize = 239;
			field.InitGame(3, new Bitmap(240, 240), false);
			int[,] before = (int[,])Numbers(field).Clone();
			// Only a piece sharing a side with the blank at (2, 2) moves; the blank itself, the
			// diagonal and a cell two away are refused.
			Assert.False(field.Swap(2, 2));
			Assert.False(field.Swap(1, 1));
			Assert.False(field.Swap(0, 2));
			Assert.Equal(before, Numbers(field));
			Assert.True(field.Swap(1, 2));
			Assert.Equal(before[1, 2], Numbers(field)[2, 2]);
			Assert.Equal(1, field.BlackX);
		}
	}
}
