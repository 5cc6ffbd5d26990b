/*
 * Keeps the list of active notifications and chooses the one to show. Notify adds a notification
 * unless its id is already present and beeps unless in silent mode. Notifications leave the list
 * through DeleteNotification, the confirm command, or their own LifetimeEnded event. Every Add or
 * Remove fires CollectionChanged, which reruns UpdateNotification. That method shows the
 * notification with the highest Category value, or nothing when the list is empty or silent mode
 * is on, so the explicit UpdateNotification calls repeat work that the collection event already
 * does.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Prism.Commands;
using Prism.Mvvm;

namespace LifeBookCreator.Common.Notifications
{
    public class NotificationCenterViewModel : BindableBase, INotificationCenter
    {

        public NotificationCenterViewModel()
            : base()
        {
            ConfirmNotificationCommand = new DelegateCommand<Notification>(ConfirmNotification);
            Notifications = new ObservableCollection<Notification>();
            // This hook makes every removal, including those raised by a notification's own timer,
            // reselect ShownNotification.
            Notifications.CollectionChanged += Notifications_CollectionChanged;

        }





        public ICommand ConfirmNotificationCommand { get; set; }

        public ObservableCollection<Notification> Notifications { get; private set; }

        Notification shownNotification;

        public Notification ShownNotification
        {
            get { return shownNotification; }
            private set
            {
                SetProperty(ref shownNotification, value);
            }
        }

        /// <summary>
        /// Bestimmt, ob die Nachrichten nicht angezeigt werden sollen, just in case
        /// </summary>
        protected bool SilentMode
        {
            get;
            set;
        }


        /// <summary>
        /// An unknown id does nothing. Because Notify rejects duplicate ids, at most one item can
        /// match.
        /// </summary>
        public void DeleteNotification(string id)
        {
            if (this.Notifications.Any(x => x.Id == id))
            {
                Notification notification = this.Notifications.First(x => x.Id == id);
                Notifications.Remove(notification);
                UpdateNotification();
            }
        }

        /// <summary>
        /// Erstellt eine neue Benachrichtigung
        /// </summary>
        /// <param name="id">ID der Benachrichtigung</param>
        /// <param name="category">Kategorie der Benachrichtigung</param>
        /// <param name="message">Nachricht der Benachrichtigung</param>
        /// <param name="showTime">Zeit in Millisekunden, wie lange die Benachrichtigung angezeigt werden soll</param>
        public void Notify(string id, Category category, string message, int showTime)
        {
            // A repeated id is ignored even if its message differs; the existing notification is
            // left unchanged.
            if (Notifications.Any(n => n.Id == id))
                return;

            Notification newNotification = new Notification(id, category, message, showTime);
            // Every notification is subscribed, but only Info notifications ever raise the event.
            newNotification.LifetimeEnded += Notification_LifetimeEnded;

            Notifications.Add(newNotification);

            if (!SilentMode)
                System.Media.SystemSounds.Beep.Play();

            UpdateNotification();
        }
        /// <summary>
        /// Erstellt eine neu Benachrichtigung
        /// </summary>
        /// <param name="id">ID der Benachrichtigung</param>
        /// <param name="category">Kategorie der Benachrichtigung</param>
        /// <param name="message">Nachricht der Benachrichtigung</param>
        public void Notify(string id, Category category, string message)
        {
            // Uses 3000 ms, which passes Notification's 1000 ms floor and differs from
            // Notification's own 10000 ms default.
            Notify(id, category, message, 3000);
        }

        

        protected void UpdateNotification()
        {
            
            if (SilentMode)
            {
                this.ShownNotification = null;
                return;
            }

            if (this.Notifications.Count <= 0)
            {
                this.ShownNotification = null;
                return;
            }
            // Shortcut for a single item; it gives the same result as the ordering below.
            if (this.Notifications.Count == 1)
            {
                this.ShownNotification = Notifications.First();
                return;
            }


            // Sorts by the enum's underlying value, highest first. OrderByDescending is stable, so
            // among equal categories the one added earliest is shown.
            IOrderedEnumerable<Notification> orderedNotifications = this.Notifications.OrderByDescending(n => n.Category);
            ShownNotification = orderedNotifications.First();
        }

        void ConfirmNotification(Notification notif)
        {
            if (notif != null)
            {
                // Only Info notifications have a running timer, so only they are unsubscribed.
                if (notif.Category == Category.Info)
                    notif.LifetimeEnded -= Notification_LifetimeEnded;

                // The Remove below fires CollectionChanged, which selects a new notification from
                // those that remain.
                ShownNotification = null;
                Notifications.Remove(notif);
            }
        }

        /// <summary>
        /// Runs when an Info notification's delay ends. The id check skips notifications that were
        /// already removed; removing an instance that is no longer in the list changes nothing.
        /// </summary>
        private void Notification_LifetimeEnded(object sender, EventArgs e)
        {
            Notification notif = sender as Notification;
            if (notif != null)
            {
                if (this.Notifications.Any(n => n.Id == notif.Id))
                {
                    notif.LifetimeEnded -= Notification_LifetimeEnded;
                    Notifications.Remove(notif);
                }
            }

        }
    



        void Notifications_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            UpdateNotification();


            
        }



    }
}
