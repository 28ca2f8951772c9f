/*
 * Sets up installation of a Windows service by nesting a ServiceInstaller, set to start
 * automatically, under a custom process installer that is added to this installer's collection.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;
using Garrotro.ProjectMate.NotificationService;

namespace Garrotro.ProjectMate.Exchange
{
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        private IContainer components;
        private NotificationServiceProcessInstaller serviceProcessInstaller1;
        private ServiceInstaller serviceInstaller1;

        public ProjectInstaller()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so this false replaces the true set there.
            serviceProcessInstaller1.InitConfigParameter = false;
            serviceProcessInstaller1.formCaption="MailBox Monitor Service Log On";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.serviceProcessInstaller1 = new NotificationServiceProcessInstaller();
            this.serviceInstaller1 = new ServiceInstaller();
            // 
            // serviceProcessInstaller1
            // 
            this.serviceProcessInstaller1.InitConfigParameter = true;
            this.serviceProcessInstaller1.Installers.AddRange(new Installer[] {
                this.serviceInstaller1});
            this.serviceProcessInstaller1.Password = null;
            this.serviceProcessInstaller1.Username = null;
            // 
            // serviceInstaller1
            // 
            this.serviceInstaller1.Description = "Данная служба обеспечивает импорт запросов в базу данных ProjectMate из почтового ящика Microsoft Exchange";
            this.serviceInstaller1.DisplayName = "ProjectMate Mailbox Monitor Service";
            this.serviceInstaller1.ServiceName = "ProjectMate Mailbox Monitor Service";
            this.serviceInstaller1.StartType = ServiceStartMode.Automatic;
            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new Installer[] {
                this.serviceProcessInstaller1});
        }
    }
}
