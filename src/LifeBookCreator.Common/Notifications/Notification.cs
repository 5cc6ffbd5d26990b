/*
 * Holds a single message with an id and a category. Only Info notifications start a timer that
 * raises LifetimeEnded after a delay; notifications of any other category never raise it on their
 * own. The event is raised from a task continuation, so handlers may not run on the thread that
 * created the notification.
 */
using System;
using System.Threading.Tasks;
using Prism.Mvvm;

namespace LifeBookCreator.Common.Notifications
{
    public class Notification : BindableBase
    {
        public delegate void LifetimeEndedEventHandler(object sender, EventArgs e);
        public event EventHandler LifetimeEnded;
        Category category;
        string message;

        /// <summary>
        /// When no time is given, the display time defaults to 10000 ms.
        /// </summary>
        public Notification(string id, Category category, string message)
            : this(id, category, message, 10000)
        {


        }
        public Notification(string id, Category category, string message, int showTime)
        {
            this.Id = id;
            this.Category = category;
            this.Message = message;

            // A showTime below 1000, for example 500, is replaced by 10000 ms rather than
            // shortened.
            if (this.Category == Category.Info)
            {
                if (showTime >= 1000)
                {
                    Task.Delay(showTime).ContinueWith(t => this.OnLifetimeEnded(new EventArgs()));
                }
                else
                {
                    Task.Delay(10000).ContinueWith(t => this.OnLifetimeEnded(new EventArgs()));
                }
            }
        }

        public Category Category
        {
            get { return category; }
            set { SetProperty(ref category, value); }
        }

        /// <summary>
        /// Set once in the constructor; the notification center uses it to reject duplicates and to
        /// find items to remove.
        /// </summary>
        public string Id
        {
            get;
            private set;
        }
        

        public string Message
        {
            get { return message; }
            set { SetProperty(ref message, value); }
        }

        private void OnLifetimeEnded(EventArgs e)
        {
            LifetimeEnded?.Invoke(this, e);
        }


    }
}
