/*
 * Shows a one-shot multiple-choice quiz. When the form loads it fills a fixed table of questions,
 * picks one at random, and puts its correct answer and three wrong ones on four buttons in
 * shuffled order. Clicking any button compares that button's text with the stored correct answer,
 * records the outcome in m_RightAnswer and closes the form. The caller reads RightAnswer after the
 * form has closed. The table, the chosen index and the result are instance state shared by the
 * load, pick and click steps, so each shown form asks one question.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SlyPictures
{
	public class frmQuestion : System.Windows.Forms.Form
	{
		#region --- Declaration ---

		/// <summary>
		/// Size of the question table. frmQuestion_Load fills exactly indices 0 to 49 and
		/// MakeNewQuestion draws from the whole array. Adding a question therefore means raising
		/// this count and filling the new index; otherwise an empty entry with null texts could be
		/// drawn.
		/// </summary>
		private const int totalQuestionNumber = 50; 
		// Structure of question with answers
		struct aQuestion
		{
			/// <summary>
			/// One table row: theQuestion holds the phrase with "..." where the missing part
			/// belongs, theAnswer the correct completion, and Answer1 to Answer3 the wrong ones.
			/// The answer is checked by text, so theAnswer must differ from all three wrong
			/// answers, or clicking an identical wrong one would also count as right.
			/// </summary>
			public string theQuestion;
			public string theAnswer;
			public string Answer1;
			public string Answer2;
			public string Answer3;
		};
		// new questions array
		private aQuestion[] Questions = new aQuestion[totalQuestionNumber];
		// current question number
		private int  m_curQuestion;
		// player's answer. Right or wrong
		private bool m_RightAnswer = false;

		#endregion Declaration
		
		internal System.Windows.Forms.Label lblQuestion;
		internal System.Windows.Forms.Button cmdAnswer4;
		internal System.Windows.Forms.Button cmdAnswer3;
		internal System.Windows.Forms.Button cmdAnswer2;
		internal System.Windows.Forms.Button cmdAnswer1;

		public frmQuestion()
		{
			InitializeComponent();
		}
		protected override void Dispose( bool disposing )
		{
			base.Dispose(disposing);
		}

		#region --- Public Methods ---

		/// <summary>
		/// False until an answer button is clicked, and it stays false if the form is closed
		/// without a click. Only cmdAnswer_Click sets it.
		/// </summary>
		internal bool RightAnswer
		{
			get {return m_RightAnswer;}
		}

		#endregion Public Methods

		#region --- Private Procedures ---

		private void MakeNewQuestion()
		{
			// Holds the four texts for the buttons, with the correct answer placed last before the
			// shuffle.
			string[] Answers = new string[4];
			// A fresh generator is seeded with the millisecond tick count. Next(Questions.Length)
			// returns 0 to 49, so the index is always valid for the table.
			Random crandom = new Random( Environment.TickCount );
			// Kept in a field rather than a local because cmdAnswer_Click needs it later to look
			// up the correct answer.
			m_curQuestion = crandom.Next( Questions.Length );
			Answers[0] = Questions[m_curQuestion].Answer1;
			Answers[1] = Questions[m_curQuestion].Answer2;
			Answers[2] = Questions[m_curQuestion].Answer3;
			Answers[3] = Questions[m_curQuestion].theAnswer;

			// Reorder array in chaos order
			for( int i = 0; i < Answers.Length; i ++)
			{
				// Each slot is swapped with a random slot, possibly itself. Trace with start [A1,
				// A2, A3, T], where T is theAnswer: i=0, j=2 gives [A3, A2, A1, T]; i=1, j=1
				// leaves it unchanged; i=2, j=3 gives [A3, A2, T, A1]; i=3, j=0 gives [A1, A2, T,
				// A3]. The correct answer then lands on cmdAnswer3.
				int j = crandom.Next( Answers.Length );
				string strTemp = Answers[i];
				Answers[i] = Answers[j];
				Answers[j] = strTemp;
			}

			lblQuestion.Text   = Questions[m_curQuestion].theQuestion;
			// Buttons take the shuffled order, so a button's position says nothing about
			// correctness. The click handler uses only the button's text, never which button it
			// was.
			cmdAnswer1.Text    = Answers[0];
			cmdAnswer2.Text    = Answers[1];
			cmdAnswer3.Text    = Answers[2];
			cmdAnswer4.Text    = Answers[3];

		}

		#endregion Private Procedures

		/// <summary>
		/// All four buttons are wired to the single cmdAnswer_Click handler. The window title is a
		/// fixed string here, not fetched from Localization as frmNewGame does.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblQuestion = new System.Windows.Forms.Label();
			this.cmdAnswer4 = new System.Windows.Forms.Button();
			this.cmdAnswer3 = new System.Windows.Forms.Button();
			this.cmdAnswer2 = new System.Windows.Forms.Button();
			this.cmdAnswer1 = new System.Windows.Forms.Button();
			// 
			// lblQuestion
			// 
			this.lblQuestion.Location = new System.Drawing.Point(16, 23);
			this.lblQuestion.Size = new System.Drawing.Size(208, 32);
			this.lblQuestion.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// cmdAnswer4
			// 
			this.cmdAnswer4.Location = new System.Drawing.Point(16, 224);
			this.cmdAnswer4.Size = new System.Drawing.Size(208, 32);
			this.cmdAnswer4.Click += new System.EventHandler(this.cmdAnswer_Click);
			// 
			// cmdAnswer3
			// 
			this.cmdAnswer3.Location = new System.Drawing.Point(16, 176);
			this.cmdAnswer3.Size = new System.Drawing.Size(208, 32);
			this.cmdAnswer3.Click += new System.EventHandler(this.cmdAnswer_Click);
			// 
			// cmdAnswer2
			// 
			this.cmdAnswer2.Location = new System.Drawing.Point(16, 128);
			this.cmdAnswer2.Size = new System.Drawing.Size(208, 32);
			this.cmdAnswer2.Click += new System.EventHandler(this.cmdAnswer_Click);
			// 
			// cmdAnswer1
			// 
			this.cmdAnswer1.Location = new System.Drawing.Point(16, 80);
			this.cmdAnswer1.Size = new System.Drawing.Size(208, 32);
			this.cmdAnswer1.Click += new System.EventHandler(this.cmdAnswer_Click);
			this.Controls.Add(this.lblQuestion);
			this.Controls.Add(this.cmdAnswer4);
			this.Controls.Add(this.cmdAnswer3);
			this.Controls.Add(this.cmdAnswer2);
			this.Controls.Add(this.cmdAnswer1);
			this.Text = "Угадайка";
			this.Load += new System.EventHandler(this.frmQuestion_Load);
		}

		/// <summary>
		/// Refills the whole table on each load of this instance. MakeNewQuestion must run after
		/// the fill, since it reads these entries.
		/// </summary>
		private void frmQuestion_Load(object sender, System.EventArgs e)
		{
			// The order of entries has no effect on play, because the pick is random across all
			// fifty.
			Questions[0].theQuestion = "Сделал дело, гуляй ...";
			Questions[0].theAnswer  = "смело";
			Questions[0].Answer1    = "отсюда";
			Questions[0].Answer2    = "Вася";
			Questions[0].Answer3    = "душа";
			
			Questions[1].theQuestion = "Место встречи изменить ...";
			Questions[1].theAnswer  = "нельзя";
			Questions[1].Answer1    = "можно";
			Questions[1].Answer2    = "не желательно";
			Questions[1].Answer3    = "трудно";
			
			Questions[2].theQuestion = "Чего хочет ... того хочет Бог.";
			Questions[2].theAnswer  = "женщина";
			Questions[2].Answer1    = "мужчина";
			Questions[2].Answer2    = "Бог";
			Questions[2].Answer3    = "босс";
			
			Questions[3].theQuestion = "Любишь кататься, люби и ...";
			Questions[3].theAnswer  = "саночки возить";
			Questions[3].Answer1    = "катайся";
			Questions[3].Answer2    = "молчи";
			Questions[3].Answer3    = "в гипсе лежать";
			
			Questions[4].theQuestion = "Я не волшебник, я просто ...";
			Questions[4].theAnswer  = "учусь";
			Questions[4].Answer1    = "лечусь";
			Questions[4].Answer2    = "тащусь";
			Questions[4].Answer3    = "щелкунчик";
			
			Questions[5].theQuestion = "В нашем доме появился ... сосед.";
			Questions[5].theAnswer  = "замечательный";
			Questions[5].Answer1    = "занимательный";
			Questions[5].Answer2    = "подозрительный";
			Questions[5].Answer3    = "увлекательный";
			
			Questions[6].theQuestion = "Не все коту ...";
			Questions[6].theAnswer  = "Масленица";
			Questions[6].Answer1    = "Новый Год";
			Questions[6].Answer2    = "Пасха";
			Questions[6].Answer3    = "День Конституции";
			
			Questions[7].theQuestion = "Операция ... и другие приключения Шурика";
			Questions[7].theAnswer  = "Ы";
			Questions[7].Answer1    = "Щ";
			Questions[7].Answer2    = "Ъ";
			Questions[7].Answer3    = "Й";
			
			Questions[8].theQuestion = "Пилите, Шура, они ...";
			Questions[8].theAnswer  = "золотые";
			Questions[8].Answer1    = "серебрянные";
			Questions[8].Answer2    = "бронзовые";
			Questions[8].Answer3    = "деревянные";
			
			Questions[9].theQuestion = "Не пей, Иванушка, ... станешь!";
			Questions[9].theAnswer  = "козленочком";
			Questions[9].Answer1    = "осленочком";
			Questions[9].Answer2    = "жирафиком";
			Questions[9].Answer3    = "опоссумом";
			
			Questions[10].theQuestion = "Не уверен, ...";
			Questions[10].theAnswer   = "не обгоняй";
			Questions[10].Answer1    = "не тормози";
			Questions[10].Answer2    = "не начинай";
			Questions[10].Answer3    = "убедись";
			
			Questions[11].theQuestion = "Тише едешь, ...";
			Questions[11].theAnswer   = "дальше будешь";
			Questions[11].Answer1    = "не доедешь";
			Questions[11].Answer2    = "дольше едешь";
			Questions[11].Answer3    = "меньше должен";
			
			Questions[12].theQuestion = "Не зная броду, не суйся ...";
			Questions[12].theAnswer   = "в воду";
			Questions[12].Answer1    = "в прорубь";
			Questions[12].Answer2    = "и точка";
			Questions[12].Answer3    = "никуда";
			
			Questions[13].theQuestion = "Коней на переправе ...";
			Questions[13].theAnswer   = "не меняют";
			Questions[13].Answer1    = "пристреливают";
			Questions[13].Answer2    = "моют";
			Questions[13].Answer3    = "не хватает";
			
			Questions[14].theQuestion = "Бабу с возу, кобыле ...";
			Questions[14].theAnswer   = "легче";
			Questions[14].Answer1    = "деньги";
			Questions[14].Answer2    = "трудней";
			Questions[14].Answer3    = "смешно";
			
			Questions[15].theQuestion = "Семнадцать мгновений ...";
			Questions[15].theAnswer   = "весны";
			Questions[15].Answer1    = "лета";
			Questions[15].Answer2    = "осени";
			Questions[15].Answer3    = "зимы";
			
			Questions[16].theQuestion = "А вас, Штирлиц, я попрошу ...";
			Questions[16].theAnswer   = "остаться";
			Questions[16].Answer1    = "взаймы";
			Questions[16].Answer2    = "отсюда";
			Questions[16].Answer3    = "два раза";
			
			Questions[17].theQuestion = "Утром деньги, вечером ...";
			Questions[17].theAnswer   = "стулья";
			Questions[17].Answer1    = "спать";
			Questions[17].Answer2    = "темно";
			Questions[17].Answer3    = "сдача";
			
			Questions[18].theQuestion = "Не можешь - научим, не хочешь ...";
			Questions[18].theAnswer   = "заставим";
			Questions[18].Answer1    = "ну и не надо";
			Questions[18].Answer2    = "как хочешь";
			Questions[18].Answer3    = "не научим";
			
			Questions[19].theQuestion = "Жизнь прожить, не ...";
			Questions[19].theAnswer   = "поле перейти";
			Questions[19].Answer1    = "реку переплыть";
			Questions[19].Answer2    = "раз плюнуть";
			Questions[19].Answer3    = "мелочь по карманам тырить";
			
			Questions[20].theQuestion = "Счастливые часов ...";
			Questions[20].theAnswer   = "не наблюдают";
			Questions[20].Answer1    = "не имеют";
			Questions[20].Answer2    = "не считают";
			Questions[20].Answer3    = "не знают";
			
			Questions[21].theQuestion = "Хочешь жить, умей ...";
			Questions[21].theAnswer   = "вертеться";
			Questions[21].Answer1    = "крутиться";
			Questions[21].Answer2    = "родиться";
			Questions[21].Answer3    = "молиться";
			
			Questions[22].theQuestion = "Кто не рискует, тот не пьет ...";
			Questions[22].theAnswer   = "шампанского";
			Questions[22].Answer1    = "пива";
			Questions[22].Answer2    = "совсем";
			Questions[22].Answer3    = "без закуски";
			
			Questions[23].theQuestion = "Кто не работает, тот ...";
			Questions[23].theAnswer   = "не ест";
			Questions[23].Answer1    = "не пьет";
			Questions[23].Answer2    = "лентяй";
			Questions[23].Answer3    = "отдыхает";
			
			Questions[24].theQuestion = "Конец делу ...";
			Questions[24].theAnswer   = "венец";
			Questions[24].Answer1    = "абзац";
			Questions[24].Answer2    = "песец";
			Questions[24].Answer3    = "потехе час";
			
			Questions[25].theQuestion = "Береги честь ...";
			Questions[25].theAnswer   = "с молоду";
			Questions[25].Answer1    = "спозоранку";
			Questions[25].Answer2    = "пока есть";
			Questions[25].Answer3    = "по пьянке";
			
			Questions[26].theQuestion = "Каравай, каравай, кого хочешь ...";
			Questions[26].theAnswer   = "выбирай";
			Questions[26].Answer1    = "голосуй";
			Questions[26].Answer2    = "того получишь";
			Questions[26].Answer3    = "имей";
			
			Questions[27].theQuestion = "Отвари потихоньку ...";
			Questions[27].theAnswer   = "калитку";
			Questions[27].Answer1    = "сосиску";
			Questions[27].Answer2    = "макароны";
			Questions[27].Answer3    = "дверцу";
			
			Questions[28].theQuestion = "Взялся за куш, не говори, что ...";
			Questions[28].theAnswer   = "не дюж";
			Questions[28].Answer1    = "рожа крива";
			Questions[28].Answer2    = "куш велик";
			Questions[28].Answer3    = "нибудь";
			
			Questions[29].theQuestion = "Если долго мучиться, что-нибудь ...";
			Questions[29].theAnswer   = "получится";
			Questions[29].Answer1    = "сломается";
			Questions[29].Answer2    = "родится";
			Questions[29].Answer3    = "произойдет";
			
			Questions[30].theQuestion = "Нам бы день простоять, да ночь ...";
			Questions[30].theAnswer   = "продержаться";
			Questions[30].Answer1    = "переждать";
			Questions[30].Answer2    = "переспать";
			Questions[30].Answer3    = "оттянуться";
			
			Questions[31].theQuestion = "Кто старое помянет, тому ...";
			Questions[31].theAnswer   = "глаз вон";
			Questions[31].Answer1    = "переломать ноги";
			Questions[31].Answer2    = "медаль за память";
			Questions[31].Answer3    = "нечего терять";
			
			Questions[32].theQuestion = "Пора-пора-порадуемся на своем ...";
			Questions[32].theAnswer   = "веку";
			Questions[32].Answer1    = "боку";
			Questions[32].Answer2    = "горшке";
			Questions[32].Answer3    = "посту";
			
			Questions[33].theQuestion = "Наперед батьки в ... не лезь.";
			Questions[33].theAnswer   = "пекло";
			Questions[33].Answer1    = "Думу";
			Questions[33].Answer2    = "розетку";
			Questions[33].Answer3    = "долги";
			
			Questions[34].theQuestion = "Муж да жена, ...";
			Questions[34].theAnswer   = "одна Сатана";
			Questions[34].Answer1    = "две Сатаны";
			Questions[34].Answer2    = "одно и тоже";
			Questions[34].Answer3    = "ячейка общества";
			
			Questions[35].theQuestion = "Крошка сын к ... пришел.";
			Questions[35].theAnswer   = "отцу";
			Questions[35].Answer1    = "выводу";
			Questions[35].Answer2    = "отчаянию";
			Questions[35].Answer3    = "нирване";
			
			Questions[36].theQuestion = "Умный в гору не пойдет, умный гору ...";
			Questions[36].theAnswer   = "обойдет";
			Questions[36].Answer1    = "спишет";
			Questions[36].Answer2    = "не найдет";
			Questions[36].Answer3    = "возведет";
			
			Questions[37].theQuestion = "Трое в лодке, не считая ...";
			Questions[37].theAnswer   = "собаки";
			Questions[37].Answer1    = "самой лодки";
			Questions[37].Answer2    = "контрабанды";
			Questions[37].Answer3    = "весел";
			
			Questions[38].theQuestion = "Каков поп, таков и ...";
			Questions[38].theAnswer   = "приход";
			Questions[38].Answer1    = "прикуп";
			Questions[38].Answer2    = "прикол";
			Questions[38].Answer3    = "доход";
			
			Questions[39].theQuestion = "Тимур и его ...";
			Questions[39].theAnswer   = "команда";
			Questions[39].Answer1    = "банда";
			Questions[39].Answer2    = "Гайдары";
			Questions[39].Answer3    = "второе Я";
			
			Questions[40].theQuestion = "Нам нечего терять, кроме своих ...";
			Questions[40].theAnswer   = "цепей";
			Questions[40].Answer1    = "идей";
			Questions[40].Answer2    = "браслетов";
			Questions[40].Answer3    = "двоих";
			
			Questions[41].theQuestion = "Через тернии к ...";
			Questions[41].theAnswer   = "звездам";
			Questions[41].Answer1    = "черту";
			Questions[41].Answer2    = "слезам";
			Questions[41].Answer3    = "светлому будущему";
			
			Questions[42].theQuestion = "Не слышны в саду даже ...";
			Questions[42].theAnswer   = "шорохи";
			Questions[42].Answer1    = "выстрелы";
			Questions[42].Answer2    = "выкрики";
			Questions[42].Answer3    = "шепоты";
			
			Questions[43].theQuestion = "Ленин жил. Ленин жив. Ленин ...";
			Questions[43].theAnswer   = "будет жить";
			Questions[43].Answer1    = "умирает последним";
			Questions[43].Answer2    = "Дункан МакКлауд";
			Questions[43].Answer3    = "не умрет";
			
			Questions[44].theQuestion = "На чужой роток не накинешь ...";
			Questions[44].theAnswer   = "платок";
			Questions[44].Answer1    = "аркан";
			Questions[44].Answer2    = "намордник";
			Questions[44].Answer3    = "кляп";
			
			Questions[45].theQuestion = "В лесу ... елочка.";
			Questions[45].theAnswer   = "родилась";
			Questions[45].Answer1    = "женилась";
			Questions[45].Answer2    = "крестилась";
			Questions[45].Answer3    = "удавилась";
			
			Questions[46].theQuestion = "Здраствуй, Дедушка Мороз, борода ...";
			Questions[46].theAnswer   = "из ваты";
			Questions[46].Answer1    = "до пола";
			Questions[46].Answer2    = "с ушами";
			Questions[46].Answer3    = "твоя грешная";
			
			Questions[47].theQuestion = "Зимой и летом одним ...";
			Questions[47].theAnswer   = "цветом";
			Questions[47].Answer1    = "меньше";
			Questions[47].Answer2    = "словом";
			Questions[47].Answer3    = "чертом";
			
			Questions[48].theQuestion = "Своя рубашка ближе к ...";
			Questions[48].theAnswer   = "телу";
			Questions[48].Answer1    = "делу";
			Questions[48].Answer2    = "истине";
			Questions[48].Answer3    = "шее";
			
			// Last entry, at index 49 = totalQuestionNumber - 1; one more index would fall outside
			// the array.
			Questions[49].theQuestion = "Копейка ... бережет.";
			Questions[49].theAnswer   = "рубль";
			Questions[49].Answer1    = "доллар";
			Questions[49].Answer2    = "евро";
			Questions[49].Answer3    = "силы";
			
			// Called last, so the table is complete before an entry is drawn and shown.
			MakeNewQuestion();
		}

		private void cmdAnswer_Click(object sender, System.EventArgs e)
		{
			// Compares the clicked button's text with the stored answer using ordinal string
			// equality. Any of the four buttons can be the sender, and the cast holds because only
			// Buttons are wired to this handler. In the shuffle trace above, only a click on
			// cmdAnswer3 sets true.
			if( ((Button)sender).Text == Questions[m_curQuestion].theAnswer )
			{
				m_RightAnswer = true;
			}
			else
			{
				m_RightAnswer = false;
			}
			// The form closes after a single answer. The result stays readable through
			// RightAnswer, and MakeNewQuestion is not called again by this form.
			this.Close();
		}
	}
}
