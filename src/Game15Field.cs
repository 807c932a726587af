using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;

namespace SlyPictures
{
	/// <summary>
	/// Summary description for Game15Field.
	/// </summary>
	public class Game15Field
	{
		/// <summary>
		/// Pieces per side; pieceSize is the side of one piece in pixels.
		/// </summary>
		private int xySize;
        
		/// <summary>
		/// Both grids are indexed [column, row].
		/// </summary>
		private Image[,] fieldImages;
        
		private int[,] fieldNumbers;
        
		private Image inImage;
        
		private Image outImage;
        
		Image originalImage;

		int fieldSize;
		int pieceSize;
		
		//признак окончания игры
		bool levelIsOver;
		//признак начала игры
		bool gameIsStarted;

        
		int blackX;
		int blackY;
		
		int staticX;
		int staticY;
        
		int blackNumber;

		Rectangle srcRect;

		bool useStaticPiece;

		public int FieldSize
		{
			get
			{
				return fieldSize;
			}
			set
			{
				fieldSize = value;
			}
		}

		public bool UseStaticPiece
		{
			get
			{
				return this.useStaticPiece;
			}
			set
			{
				this.useStaticPiece = value;
			}
		}

		public bool LevelIsOver
		{
			get
			{
				return this.levelIsOver;
			}
			set
			{
				this.levelIsOver= value;
			}
		}

		public bool GameIsStarted
		{
			get
			{
				return this.gameIsStarted;
			}
			set
			{
				this.gameIsStarted = value;
			}
		}

		public int BlackX
		{
			get
			{
				return this.blackX;
			}
		}

		public int BlackY
		{
			get
			{
				return this.blackY;
			}
		}

		public int StaticX
		{
			get
			{
				return this.staticX;
			}
		}

		public int StaticY
		{
			get
			{
				return this.staticY;
			}
		}


		/// <summary>
		/// Функция отображает игровое поле на графической поверхности
		/// </summary>
		public void ShowField(Graphics gxOn)
		{
			// Disposes the Graphics it is given, so callers must not use it afterwards; only the
			// fieldSize square at the origin is copied.
			gxOn.Clear(Color.Black);
			gxOn.DrawImage(outImage,0,0, new Rectangle(0,0, this.fieldSize, this.fieldSize), GraphicsUnit.Pixel);
			gxOn.Dispose();
			gxOn = null;
		}

		/// <summary>
		/// Функция отображает картинку, помещённую ранее в объект игры,
		/// на графической поверхности.
		/// </summary>
		public void ShowOriginalField(Graphics gxOn)
		{
			gxOn.Clear(Color.Black);
			// Scales the srcRect part of the picture to the fieldSize square; gxOn is disposed
			// here too.
			gxOn.DrawImage(originalImage, new Rectangle(0,0, this.fieldSize, this.fieldSize), this.srcRect, GraphicsUnit.Pixel);
			gxOn.Dispose();
			gxOn = null;
		}

		public void SwapVisually(Graphics gxOn)
		{
			gxOn.DrawImage(outImage,0,0, new Rectangle(0,0, this.fieldSize, this.fieldSize), GraphicsUnit.Pixel);
			gxOn.Dispose();
			gxOn = null;
		}

		/// <summary>
		/// Solved when the numbers read 1, 2, 3 ... in row order: on a 3x3 field cell (2,1) must
		/// hold 6.
		/// </summary>
		public bool AllPiecesOnPlace()
		{
			int tmpint = 0;
			for(int i=0;i<xySize;i++)
			for(int j=0;j<xySize;j++)
			{
				if(fieldNumbers[j,i] != ++tmpint)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Refused if the tile is the blank, the pinned piece, or not an orthogonal neighbour of
		/// the blank; a diagonal gives xlen = ylen = 1.
		/// </summary>
		public bool Swap(int x, int y)
		{
			if(fieldNumbers[x,y] == this.blackNumber)
			{
				return false;
			}

			if(this.useStaticPiece & (this.staticX == x & this.staticY == y))
			{
				return false;
			}

			int xlen = Math.Abs(x-this.blackX);
			int ylen = Math.Abs(y-this.blackY);
			
			if( !(xlen == 1 & ylen == 0 || xlen == 0 & ylen == 1) )
			{
				return false;
			}

			//закончили проверку если она вернула false - то свапа не будет
			Image fieldImageTmp;
			fieldImageTmp = fieldImages[x,y];
			fieldImages[x,y] = fieldImages[this.blackX,this.blackY];
			fieldImages[this.blackX,this.blackY] = fieldImageTmp;

			int tmpint = 0;
			tmpint = fieldNumbers[x,y];
			fieldNumbers[x,y] = fieldNumbers[this.blackX,this.blackY];
			fieldNumbers[this.blackX,this.blackY] = tmpint;
			
			this.blackX = x;
			this.blackY = y;

			// outImage is redrawn after every accepted move.
			MergeImage();
			return true;
		}
		/// <summary>
		/// No checks: (bx,by) must be the blank, since the blank position becomes (x,y) afterwards.
		/// </summary>
		public bool Swap(int x, int y, int bx, int by)
		{
			Image fieldImageTmp;
			fieldImageTmp = fieldImages[x,y];
			fieldImages[x,y] = fieldImages[bx,by];
			fieldImages[bx,by] = fieldImageTmp;

			int tmpint = 0;
			tmpint = fieldNumbers[x,y];
			fieldNumbers[x,y] = fieldNumbers[bx,by];
			fieldNumbers[bx,by] = tmpint;
			
			this.blackX = x;
			this.blackY = y;

			MergeImage();
			return true;
		}

		public Game15Field()
		{
		}

		/// <summary>
		/// Cuts the picture into xySize*xySize pieces with the blank in the bottom-right cell and
		/// shuffles them. FieldSize and UseStaticPiece must be set first. A theme picture is drawn
		/// whole; of a picture file, which need not be square, the square at its centre.
		/// </summary>
		public void InitGame(int xySize, Image picture, bool fromFile)
		{
			this.xySize = xySize;
			this.blackNumber = xySize * xySize;
			this.pieceSize = this.fieldSize / xySize;
			this.originalImage = picture;
			this.srcRect = new Rectangle(0, 0, picture.Width, picture.Height);
			if(fromFile)
			{
				int side = Math.Min(picture.Width, picture.Height);
				this.srcRect = new Rectangle((picture.Width - side) / 2, (picture.Height - side) / 2, side, side);
			}
			this.inImage = new Bitmap(this.fieldSize, this.fieldSize);
			Graphics gxtmp = Graphics.FromImage(this.inImage);
			gxtmp.DrawImage(picture, new Rectangle(0, 0, this.fieldSize, this.fieldSize), this.srcRect, GraphicsUnit.Pixel);
			gxtmp.Dispose();
			this.outImage = new Bitmap(this.fieldSize, this.fieldSize);
			this.fieldImages = new Image[xySize, xySize];
			this.fieldNumbers = new int[xySize, xySize];

			SplitImage();
			AddBlackSquare();
			if(this.useStaticPiece)
			{
				AddStaticPiece();
			}
			ShuffleField();
			MergeImage();
		}

		
		private void SplitImage()
		{
			int N = 0;

			for(int i=0;i<xySize;i++)
			{
				for(int j=0;j<xySize;j++)
				{
					Bitmap bmptmp = new Bitmap(pieceSize,pieceSize);
					Graphics gxtmp = Graphics.FromImage(bmptmp);

					// Piece (j,i) is cut at (pieceSize*j, pieceSize*i) and numbered row by row
					// from 1.
					Rectangle srcRect = new Rectangle(pieceSize*j,pieceSize*i,pieceSize,pieceSize);
					gxtmp.DrawImage(inImage, 0, 0, srcRect, GraphicsUnit.Pixel);

					fieldImages[j,i] = bmptmp;

					fieldNumbers[j,i] = ++N;

					bmptmp = null;
					gxtmp.Dispose();
					gxtmp = null;

				}
			}
		}
		
		
		private void MergeImage()
		{
			Graphics grtmp = Graphics.FromImage(outImage);

			for(int i=0;i<xySize;i++)
				for(int j=0;j<xySize;j++)
				{
					grtmp.DrawImage(fieldImages[j,i],pieceSize*j,pieceSize*i);
				}
			
			grtmp.Dispose();
			grtmp = null;
		}
		
		
		private void ShuffleField()
		{

			// Seeded from the tick count, so Random objects created within the same tick yield the
			// same sequence.
			Random rndTmp = new Random(Environment.TickCount);
			
			Image pTmpImage;
			int cTmpInt, jRnd, iRnd;

			int N = 0;

			for(int i=0;i<xySize;i++)
			{
				for(int j=0;j<xySize;j++)
				{
					// Stops before the blank's cell; the break leaves only the inner loop.
					if(++N == this.blackNumber)
					{
						break;
					}

					if(this.useStaticPiece & (this.staticX == j & this.staticY == i))
					{
						continue;
					}

					// Draws again while the target is pinned or has (x+1)*(y+1) == blackNumber;
					// with blackNumber = xySize*xySize that is only the bottom-right cell, e.g.
					// 4*4 = 16.
					do
					{
						jRnd = rndTmp.Next(xySize);
						iRnd = rndTmp.Next(xySize);
					}while(this.useStaticPiece & (this.staticX == jRnd & this.staticY == iRnd) | (jRnd + 1) * (iRnd + 1) == this.blackNumber);

					pTmpImage = fieldImages[j,i];
					fieldImages[j,i] = fieldImages[jRnd,iRnd];
					fieldImages[jRnd,iRnd] = pTmpImage;

					cTmpInt = fieldNumbers[j,i];
					
					fieldNumbers[j,i] = fieldNumbers[jRnd,iRnd];
					fieldNumbers[jRnd,iRnd] = cTmpInt;
				}
			}
			// numbers holds the non-blank numbers from index 1, index 0 unused; exactly one cell
			// may hold blackNumber, or k passes the end of numbers.
			int k = 1;
			int[] numbers = new int[this.blackNumber];
			for(int i=0;i<xySize;i++)
			for(int j=0;j<xySize;j++)
			if(fieldNumbers[j,i] != this.blackNumber)
			{
				numbers[k] = fieldNumbers[j,i];
				k++;
			}

			// Counts the pairs out of order; with the blank in its home corner the layout is
			// solvable only when inversions is even.
			int inversions = 0;

			for(int i=1;i<this.blackNumber;i++)
			{
				for(int j=i+1;j<this.blackNumber;j++)
				{
					if(numbers[j]<numbers[i])
						inversions++;
				}
			}

			// Swapping two neighbouring pieces in row order changes inversions by one, making it
			// even. The pair starts at column 1 when the pinned piece is at (0,0), so the pin stays
			// put.
			if(inversions % 2 != 0)
			{
				int x0 = (this.useStaticPiece & this.staticX == 0 & this.staticY == 0) ? 1 : 0;
				pTmpImage = fieldImages[x0,0];
				fieldImages[x0,0] = fieldImages[x0+1,0];
				fieldImages[x0+1,0] = pTmpImage;

				cTmpInt = fieldNumbers[x0,0];

				fieldNumbers[x0,0] = fieldNumbers[x0+1,0];
				fieldNumbers[x0+1,0] = cTmpInt;
			}

			pTmpImage = null;
		}

		private void AddBlackSquare()
		{
			Bitmap bmptmp = new Bitmap(pieceSize,pieceSize);
			Graphics gxtmp = Graphics.FromImage(bmptmp);
			Rectangle srcRect = new Rectangle(pieceSize*(xySize-1),pieceSize*(xySize-1),pieceSize,pieceSize);
			gxtmp.DrawImage(inImage, 0, 0, srcRect, GraphicsUnit.Pixel);
			// The tile ends up plain black; the blank always starts in the bottom-right cell.
			gxtmp.Clear(Color.Black);

			fieldImages[xySize-1,xySize-1] = bmptmp;

			gxtmp.Dispose();
			gxtmp = null;	

			bmptmp = null;	
			
			this.blackX = this.blackY = xySize-1;
		}

		private void AddStaticPiece()
		{
			Random rndTmp = new Random(Environment.TickCount);
			int iRnd;
			int jRnd;
			// Cells orthogonally next to any corner and the blank's cell are refused; fieldNumbers
			// must already be filled.
			do
			{
				jRnd = rndTmp.Next(xySize);
				iRnd = rndTmp.Next(xySize);
			}while( (jRnd == 0 & iRnd == 1) || (jRnd == 1 & iRnd == 0) ||
					(jRnd == xySize-2 & iRnd == 0) || (jRnd == xySize-1 && iRnd == 1) ||
					(jRnd == 0 && iRnd == xySize - 2) || (jRnd == 1 && iRnd == xySize -1) ||
					(jRnd == xySize - 1 & iRnd == xySize - 2) || (jRnd == xySize-2 && iRnd == xySize - 1) ||
					this.fieldNumbers[jRnd, iRnd] == this.blackNumber );
			

			Bitmap bmptmp = new Bitmap(pieceSize,pieceSize);
			Graphics gxtmp = Graphics.FromImage(bmptmp);
			Rectangle srcRect = new Rectangle(pieceSize*jRnd,pieceSize*iRnd,pieceSize,pieceSize);
			gxtmp.DrawImage(inImage, 0, 0, srcRect, GraphicsUnit.Pixel);

			// Draw transparent pin
			ImageAttributes imageatts = new ImageAttributes();
			// Blue pixels of pin.gif are drawn transparent.
			imageatts.SetColorKey(Color.Blue, Color.Blue);

			System.IO.Stream pinStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(frmMain.strAssemblyName + ".pin.gif");
			Bitmap bmpPin = new Bitmap(pinStream);
			
			// Pin box in the tile: for pieceSize = 60 it is x 15, y 3, 30 wide, 40 high.
			Rectangle srcRectPin =  new Rectangle(pieceSize/4,3,pieceSize/2, (int)(pieceSize/1.5));
			gxtmp.DrawImage(bmpPin, srcRectPin, 0, 0, bmpPin.Width, bmpPin.Height, GraphicsUnit.Pixel, imageatts);
			bmpPin.Dispose();
			pinStream.Close();
			imageatts.Dispose();

			fieldImages[jRnd,iRnd] = bmptmp;

			// Swap and ShuffleField test these to keep the pinned piece in place.
			this.staticX = jRnd;
			this.staticY = iRnd;

			gxtmp.Dispose();
			gxtmp = null;

			bmptmp = null;	
		}
	}
}
