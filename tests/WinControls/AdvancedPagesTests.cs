using System.Collections.Generic;
using System.ComponentModel;
using TORTALIX.WinControls;
using Xunit;

namespace TorteNor.Tests.WinControls
{
    /// <summary>
    /// The page container the wizards and option dialogs are driven by: Next/Back through the
    /// wizard buttons, the history Back follows, and the page events that can refuse a move.
    /// </summary>
    public class AdvancedPagesTests
    {
        private class Wizard
        {
            public AdvancedPages Pages = new AdvancedPages();
            public AdvancedPage[] Page = new AdvancedPage[4];
            public AdvancedButton Back = new AdvancedButton { Text = "< &Back" };
            public AdvancedButton Next = new AdvancedButton { Text = "&Next >" };
            public List<string> Events = new List<string>();

            // Built the way the designer files build a wizard: pages on Controls, then Pages,
            // inside BeginInit/EndInit.
            public Wizard(bool KeepHistory)
            {
                ((ISupportInitialize)Pages).BeginInit();
                for (int i = 0; i < Page.Length; i++)
                {
                    Page[i] = new AdvancedPage { Name = "pg" + i };
                    Pages.Controls.Add(Page[i]);
                }
                foreach (AdvancedPage P in Page)
                    Pages.Pages.Add(P);
                Pages.ActivePage = Page[0];
                Pages.CheckInitPage = CheckInitPageType.MovingForwards;
                Pages.KeepHistory = KeepHistory;
                Pages.WizardBackButton = Back;
                Pages.WizardNextButton = Next;
                ((ISupportInitialize)Pages).EndInit();
                foreach (AdvancedPage P in Page)
                {
                    AdvancedPage This = P;
                    P.PageInit += (s, e) => Events.Add("init " + This.Name + (e.GoingForwards ? " fwd" : " back"));
                    P.PageLeave += (s, e) => Events.Add("leave " + This.Name + (e.GoingForwards ? " fwd" : " back"));
                }
            }
        }

        [Fact]
        public void WizardButtonsMoveNextAndBackThroughTheHistory()
        {
            Wizard W = new Wizard(true);
            Assert.Same(W.Page[0], W.Pages.ActivePage);
            Assert.False(W.Back.Enabled);

            // Page 1 sends the wizard straight on to page 3.
            W.Page[1].PageNext += (s, e) => e.NextPage = W.Page[3];
            W.Next.PerformClick();
            W.Next.PerformClick();
            Assert.Same(W.Page[3], W.Pages.ActivePage);
            Assert.Equal(new[] { W.Page[1], W.Page[0] }, W.Pages.History);
            Assert.Equal("&Finish", W.Next.Text);
            Assert.True(W.Back.Enabled);

            // Back follows the pages actually visited, not the page order; init is only asked
            // for moving forwards.
            W.Events.Clear();
            W.Back.PerformClick();
            Assert.Same(W.Page[1], W.Pages.ActivePage);
            Assert.Equal(new[] { "leave pg3 back" }, W.Events);
            Assert.Equal("&Next >", W.Next.Text);
            W.Back.PerformClick();
            Assert.Same(W.Page[0], W.Pages.ActivePage);
            Assert.False(W.Back.Enabled);
            Assert.False(W.Pages.PreviousPage());
        }

        [Fact]
        public void PageEventsCanRefuseAMove()
        {
            Wizard W = new Wizard(true);
            W.Page[0].PageLeave += (s, e) => e.AllowLeavePage = W.Events.Count > 1;
            W.Page[1].PageInit += (s, e) => e.AllowEnterPage = false;

            // Leaving page 0 is refused the first time.
            Assert.False(W.Pages.NextPage());
            Assert.Same(W.Page[0], W.Pages.ActivePage);
            // Then page 1 refuses entry: the page stays and nothing goes into the history.
            Assert.False(W.Pages.NextPage());
            Assert.Same(W.Page[0], W.Pages.ActivePage);
            Assert.Empty(W.Pages.History);
        }

        [Fact]
        public void FinishPageOnlyAsksToLeaveAndClearHistoryPageHasNoWayBack()
        {
            Wizard W = new Wizard(true);
            W.Page[2].ClearHistory = true;
            W.Pages.NextPage();
            W.Pages.NextPage();
            Assert.Same(W.Page[2], W.Pages.ActivePage);
            Assert.Empty(W.Pages.History);
            Assert.False(W.Back.Enabled);

            W.Pages.LastPage();
            W.Events.Clear();
            // Next on the last page stays there; its PageLeave (moving forwards) finishes the
            // wizard.
            Assert.True(W.Pages.NextPage());
            Assert.Same(W.Page[3], W.Pages.ActivePage);
            Assert.Equal(new[] { "leave pg3 fwd" }, W.Events);
        }

        [Fact]
        public void WithoutHistoryBackGoesToThePageBeforeWithHistoryChosenPagesAreRemembered()
        {
            Wizard W = new Wizard(false);
            W.Pages.ActivatePage(W.Page[3]);
            W.Pages.PreviousPage();
            Assert.Same(W.Page[2], W.Pages.ActivePage);
            Assert.Empty(W.Pages.History);

            // With history, a page chosen directly (an option dialog's page button) is remembered
            // until ClearHistory.
            Wizard H = new Wizard(true);
            H.Page[2].Activate();
            Assert.Equal(new[] { H.Page[0] }, H.Pages.History);
            H.Pages.ClearHistory();
            Assert.False(H.Pages.PreviousPage());
            Assert.Same(H.Page[2], H.Pages.ActivePage);
        }
    }
}
