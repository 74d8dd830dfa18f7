/*
 * Sets up the main page's step panels once the XAML has loaded. It hides step 5, positions step
 * 3's border and text, and then adds resource messages to the step labels.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ASF900Startup.PageView
{
	/// <summary>
	/// UCMainPageView.xaml の相互作用ロジック
	/// </summary>
	public partial class UCMainPageView : UserControl
	{
		public UCMainPageView()
		{
			// Must come first, because it creates the named elements used below.
			InitializeComponent();

			// ***** 暫定非アクティブ
			borderStep5.Visibility = Visibility.Collapsed;	// エリアを非表示にする
			txtStep5.Visibility   = Visibility.Collapsed;	// テキストを非表示にする

			// ***** RestoreProgressレイヤの見栄えを調整 *************************
			Thickness	margin;

			margin        = new Thickness();
			margin.Left   = 50;
			margin.Top    = 280;
			margin.Right  = 50;
			margin.Bottom = 10;
			borderStep3.Margin = margin;

			margin        = new Thickness();
			margin.Left   = 60;
			// The text sits inside its border: 10 lower (290 vs 280), 10 further in on each side
			// (60 vs 50) and 10 higher off the bottom (20 vs 10).
			margin.Top    = 280 + 10;
			margin.Right  = 60;
			margin.Bottom = 20;
			txtStep3.Margin = margin;

			//ステップ表示文字の設定
			stepLabelDisp();
		}


		/// <summary>
		/// ステップ表示文字の設定
		/// </summary>
		private void stepLabelDisp()
		{
			// += keeps the XAML text as the first line and adds a second line that starts with a
			// space. Calling this method twice would add the lines twice.
			txtStep1.Text += Environment.NewLine + " " +  Properties.Resources.stpMsg00011;

			txtStep2.Text += Environment.NewLine + " " + Properties.Resources.stpMsg00021;

			txtStep4.Text += Environment.NewLine + " " + Properties.Resources.stpMsg00041;

			txtStep5.Text += Environment.NewLine + " " + Properties.Resources.stpMsg00051;

			// Step 3 is replaced, not appended, so its XAML text is dropped.
			txtStep3.Text = Properties.Resources.stpMsg00050;
			txtStep3.Text += Environment.NewLine + " " + Properties.Resources.stpMsg00031;
		}
	}
}
