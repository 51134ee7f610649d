using System;
using System.Linq;
using System.Windows.Forms;
using mshtml;
using System.Timers;
using System.Threading;
using Tamir.SharpSsh.jsch;
using Object = System.Object;

namespace EvneTro
{
	// WebBrowser wrapper that helps waiting for navigation and input field handling
	public class EnWebBrowser : WebBrowser
	{
		/// <summary>
		/// Cleared on every new navigation and set by DocumentCompleted; none of the waiting loops
		/// read it, they poll ReadyState instead.
		/// </summary>
		bool documentLoaded = false;

		public EnWebBrowser(): base()
		{
			this.ScriptErrorsSuppressed = true; // script errors shouldn't stop it 
			this.DocumentCompleted += EnWebBrowser_DocumentCompleted;
			this.Navigating += EnWebBrowser_Navigating;
			this.Navigated += EnWebBrowser_Navigated;
			this.Dock = DockStyle.Fill;
		}
		
		public virtual void GoToUrl(string url)
		{
			documentLoaded = false;
			{
				if (url.IndexOf("://") == -1)
					url = "http://" + url;
			}

			Navigate(url);
		}

		const int sleepTimeMiliseconds = 50;

		// navigates to a url and then waits for it to finish downloading/
		// also checks for :404" url 
		public bool NavigateAndWait(string url, int waitTime = 20 * 1000)
		{
			GoToUrl(url);
			int waited = 0;
			// Pumps messages between sleeps so the browser can keep loading on this same UI
			// thread. With 20000 ms and 50 ms steps this gives up after about 400 polls.
			while(ReadyState != WebBrowserReadyState.Complete)
			{
				Thread.Sleep(sleepTimeMiliseconds);
				Application.DoEvents();
				if (waited++ > waitTime/sleepTimeMiliseconds)
				{
					Console.WriteLine("NAW timeout");
					return false;
				}
			
			}
			Console.WriteLine(DateTime.Now.Second.ToString() + " Nav 1");
			// The 404 check goes by the document title only. A router whose error page has a
			// different title counts as found.
			if (PageNotFound())
				return false;
			
			waited = 0;
			// A page that changes location in script drops out of Complete soon after loading. If
			// it stays Complete for about 21 polls (roughly a second), it is taken as final.
			while(ReadyState == WebBrowserReadyState.Complete)
			{
				Thread.Sleep(sleepTimeMiliseconds);
				Application.DoEvents();
				if (waited++ > 20) // still complete after about a second
					return true;
			}
				

			waited = 0;
			Console.WriteLine("Redirection to:" + Url.ToString());
			// A redirect has begun, so the method waits again with the full time limit.
			while (ReadyState != WebBrowserReadyState.Complete)
			{
				Thread.Sleep(sleepTimeMiliseconds);
				Application.DoEvents();
				if (waited++ > waitTime / sleepTimeMiliseconds)
				{
					Console.WriteLine("NAW timeout (redir)");
					return false;
				}
			}
			
			return true;
		}

		public bool PageNotFound()
		{
			if (DocumentTitle.IndexOf("404") != -1)
				return true;
			return false;
		}

		// injects js in the document that rewrites the js alert() function with a blank one
		// so that when a js confirm pops ups (DD-WRT router confirmation pages) it doesn't stop the wait cycle
		// since we need to click the yes button from code and there is no easy way to do that from the automation DLL
		public void InjectAlertBlocker()
		{
			
			// Throws when the page has no head element and when Document is null, so it must run
			// only after a document has loaded.
			HtmlElement head = Document.GetElementsByTagName("head")[0];
			HtmlElement scriptEl = Document.CreateElement("script");
			string alert = @"                   
                    window.confirm = function(){ return true };
                    window.alert = function(){ return true };                
               ";
			// Setting "text" makes the script run as it is added. This covers only dialogs raised
			// after this point and only in this document; a new navigation removes the override.
			scriptEl.SetAttribute("text", alert);
			head.AppendChild(scriptEl);

		}



		// there is no good way in .net to know when an Ajax request is finished
		// so the navigation events only log the activity
		void EnWebBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
		{
			Console.WriteLine(DateTime.Now.Second.ToString() + "navigated:" + e.Url);
		}

		void EnWebBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
		{

			documentLoaded = false;
			Console.WriteLine(DateTime.Now.Second.ToString() + " navigatING:" + e.Url);
		}

		void EnWebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			Console.WriteLine(DateTime.Now.Second.ToString() + "DocumentCompleted:" + e.Url);
			documentLoaded = true;
		}


		public void Wait(int ms)
		{
			// The timer fires on a thread-pool thread and turns itself off. The loop spins on
			// DoEvents without sleeping, so the UI stays responsive but the CPU stays busy for the
			// whole wait.
			var timer = new System.Timers.Timer(ms);
			timer.Elapsed += (sender, e) => { ((System.Timers.Timer)sender).Enabled = false; };
			timer.Enabled = true;
			while (timer.Enabled)
				Application.DoEvents();
		}

		public bool WaitForComplete(int waitTime=20000)
		{
			int waited = 0;
			// Same two-phase wait as NavigateAndWait, used after a click that may or may not start
			// a navigation.
			while (ReadyState == WebBrowserReadyState.Complete)
			{
				Thread.Sleep(sleepTimeMiliseconds);
				Application.DoEvents();
				if (waited++ > 20) // still complete after about a second
					return true;
			}
			waited = 0;
			while (ReadyState != WebBrowserReadyState.Complete) 
			{
				Thread.Sleep(sleepTimeMiliseconds);
				Application.DoEvents();
				waited++;
				if (waited > waitTime / sleepTimeMiliseconds)
				{
					return false;
				}
			}
			return true;
		}

		// looks up an input element able to accept keyboard text
		public HtmlElement FindInputField(string inputType)
		{
			inputType = inputType.ToLower();
			HtmlElementCollection c = Document.GetElementsByTagName("input");
			// Returns the first match in document order. Returns null when nothing matches.
			foreach (HtmlElement el in c)
				if (el.GetAttribute("type").ToLower() == inputType && IsVisible(el))
					return el;
			return null;
		}

		public HtmlElement FindInputInCollection(string inputType, HtmlElementCollection elems)
		{
			inputType = inputType.ToLower();
			foreach (HtmlElement el in elems)
				if (el.GetAttribute("type").ToLower() == inputType)
					return el;
			return null;
		}

		public HtmlElement FindPasswordField()
		{
			return FindInputField("password");
		}

		public HtmlElement FindUsernameField()
		{
			HtmlElementCollection c = Document.GetElementsByTagName("input");
			foreach (HtmlElement el in c)
				if (el.GetAttribute("type").ToLower() == "text" && IsVisible(el))
					if (el.Name.IndexOf("log", StringComparison.InvariantCultureIgnoreCase) != -1 || el.Name.IndexOf("user", StringComparison.InvariantCultureIgnoreCase) != -1)
						return el;

			return FindInputField("text");
		}

		// searches the part of the document that is after  a certain element 
		// looking for the tag with the specified attribute
		// used to find the submit button after the password field 
		public HtmlElement GetElementAfter(HtmlElement elem, string tagType, string attrType, HtmlDocument doc=null)
		{
			if (doc == null)
				doc = Document;

			// Zero also means "not found yet", so an element at index 0 of All is never used as a
			// start point.
			int position = 0;
			for (int i = 0; i < doc.All.Count; i++)
			{
				HtmlElement el = doc.All[i];
				if (el == elem)
					position = i;
				// Only visible elements with a nonzero width can match. Anchors are the exception
				// and are accepted even when hidden.
				if (position > 0 && i > position)
				{
					bool elemBool = el.TagName.ToLower() == tagType && (el.GetAttribute("type") == attrType || string.IsNullOrEmpty(attrType)) && ((el.ClientRectangle.Width > 0 && IsVisible(el)) || tagType == "a"); // hack for D-Link (submit after <a >)
					if (elemBool)
						return el;
				}
			}
			return null;
		}

		// looks into the form of the password field for a submit button
		// or a b dutton after the password field
		// or submit button in document
		// or button in doc
		// type=submit OR type=button (img with type=image, better not automate :D)
		public HtmlElement FindSubmitButton(HtmlElement passField)
		{
			// The order sets the priority: a plain button after the field, then a submit, then any
			// link, then a button among the field's siblings, then any visible submit or button
			// anywhere on the page.
			HtmlElement submit = GetElementAfter(passField, "input", "button");
			if (submit == null)
				submit = GetElementAfter(passField, "input", "submit");
			if(submit ==null)
				submit = GetElementAfter(passField, "a", ""); // hack for D-Link
			if (submit != null)
				return submit;
			else
			{
				// Throws if passField has no parent.
				submit = FindInputInCollection("button", passField.Parent.Children);
				if (submit != null)
					return submit;
				else
				{   // give up
					submit = FindInputField("submit");
					if (submit == null)
						return FindInputField("button"); // if failing to find submit, search generally for button (xiaomi)
					else
						return submit;
				}
			}
		}



		// almost C# isVisible() {   jQuery('#elem').is(":visible") . NOT EVEN CLOSE   }
		public bool IsVisible(HtmlElement elem)
		{
			// .net wraps the html elements in winforms elements
			// we need the original ones so they can expose other properties

			// mshtml.IHTMLElement2 is an interface resulting
			// from the typecast of the COM object given back 
			// by the automation dll
			IHTMLElement2 testElem = elem.DomElement as IHTMLElement2;

			// no "visibility" property for HtmlElement could be seen via Reflection
			// hope this one is enough
			bool visible = testElem.runtimeStyle.visibility == null || testElem.runtimeStyle.visibility != "hidden";

			// inline style check for display
			if (visible && elem.Style != null)
			{
				// Spaces are removed so that "display: none" also matches.
				string style = elem.Style.Replace(" ", "").ToLower();
				visible = style.IndexOf("display:none") == -1 && style.IndexOf("display:hidden") == -1;
			}

			// this property is the parent element used for offset positioning
			// the parents are checked as well
			if (visible && elem.OffsetParent != null)
				return IsVisible(elem.OffsetParent);
			else
				return visible;

		}

		// we have different potential firmware/tools pages and we need to navigate to those
		//
		public bool GoToExistingPag(string baseUrl, string[] pages)
		{
			// Pages are tried in array order. A page fails on a timeout or a 404 title, and the
			// first page that loads wins.
			foreach (string page in pages)
			{
				// url exists
				if (NavigateAndWait(baseUrl + "/" + page, 20000))
					return true;
			}

			return false;
		}
	}
}
