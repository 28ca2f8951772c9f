using System;

namespace Garrotro.Adf.UI {
   /// <summary>
   /// Contains values that represent button modes for the <see cref="Garrotro.Adf.UI.PictureButton"/> control.
   /// </summary>
   public enum PictureButtonMode {
      /// <summary>
      /// Images are not resized, but both anchors are used to position the button in the panel.
      /// </summary>
      Default,

      /// <summary>
      /// Image is stretch to fit in the PictureButton control.
      /// </summary>
      Stretch,

      /// <summary>
      /// Images are resized to fit the height of control, keeping the same proportion.
      /// </summary>
      Zoom
   }

   /// <summary>Defines which panels can be filled by an image.</summary>
   public enum Stretch {
      /// <summary>None.</summary>
      None,
      /// <summary>Horizontal panels.</summary>
      Horizontal,
      /// <summary>Vertical panels.</summary>
      Vertical,
      /// <summary>Both.</summary>
      Both,
      Fill = Both,
      Full = Both,
      Proportional = Both,
      Horizontally = Horizontal,
      Columns = Horizontal,
      Resize = Horizontal
   }
}

namespace Garrotro.Adf.UI.Wizard {
   /// <summary>
   /// Represents the method that will handle the event.
   /// </summary>
   public delegate void ActionEventHandler(object sender, ActionEventArgs e);

   /// <summary>
   /// Represents the method that will handle the event.
   /// </summary>
   public delegate void CancelActionEventHandler(object sender, CancelActionEventArgs e);

   /// <summary>
   /// Specifies which wizard actions take place on a wizard control.
   /// </summary>
   /// <example>
   /// This example defines how you use the <see cref="WizardAction"/> enumeration. 
   /// <code lang="cs"><![CDATA[
   /// wizardControl.DisabledActions = WizardAction.Next | WizardAction.Finish;
   /// ]]></code>
   /// <code lang="vbnet"><![CDATA[
   /// wizardControl.DisabledActions = WizardAction.Next Or WizardAction.Finish;
   /// ]]></code>
   /// </example>
   [Flags]
   public enum WizardAction {
      /// <summary>
      /// No wizard action is performed.
      /// </summary>
      None = 0x00,
      /// <summary>
      /// The Back wizard action is performed.
      /// </summary>
      Back = 0x01,
      /// <summary>
      /// The Next wizard action is performed.
      /// </summary>
      Next = 0x02,
      /// <summary>
      /// The Cancel wizard action is performed.
      /// </summary>
      Cancel = 0x04,
      /// <summary>
      /// The Finish wizard action is performed.
      /// </summary>
      Finish = 0x08,
      /// <summary>
      /// The Close wizard action is performed.
      /// </summary>
      Close = 0x10,
      Previous = Back,
      /// <summary>
      /// All wizard actions (Back, Next, Cancel, Finish and Close) are performed.
      /// </summary>
      All = Back | Next | Cancel | Finish | Close
   }

   /// <summary>
   /// Specifies the possible styles of a progress bar.
   /// </summary>
   public enum ProgressStyle {
      /// <summary>
      /// Displays the standard progress bar.
      /// </summary>
      Normal,
      /// <summary>
      /// Displays a continuously scrolling block.
      /// </summary>
      Infinite
   }

   /// <summary>
   /// Specifies the page margin to apply one move left or right on the wizard page.
   /// </summary>
   public enum PageMargin {
      /// <summary>
      /// Apply the page move on the inner side.
      /// </summary>
      Inner,
      /// <summary>
      /// Apply the page move on the outer side.
      /// </summary>
      Outer
   }

   /// <summary>
   /// Specifies the status of the wizard job once it has been completed.
   /// </summary>
   public enum WizardStatus {
      /// <summary>
      /// The wizard job is still running.
      /// </summary>
      NotComplete,
      /// <summary>
      /// The wizard job has succeeded.
      /// </summary>
      Success,
      /// <summary>
      /// The wizard job has failed.
      /// </summary>
      Fail,
      /// <summary>
      /// The wizard job has been cancelled.
      /// </summary>
      Cancel
   }

   /// <summary>
   /// Specifies the possible styles of a wizard control.
   /// </summary>
   public enum WizardStyle {
      /// <summary>
      /// Displays the wizard page with three navigation buttons at the bottom right corter of the wizard page.
      /// </summary>
      ThreeButtons,
      /// <summary>
      /// Displays the wizard page with four navigation buttons at the bottom right corter of the wizard page.
      /// </summary>
      FourButtons
   }
}

namespace Garrotro.Adf.UI.PieChart {
   /// <summary>
   /// Contains edge color types.
   /// </summary>
   public enum EdgeColorType {
      /// <summary>
      /// No edges are drawn.
      /// </summary>
      NoEdge,

      /// <summary>
      /// Edges are drawn using the system border color.
      /// </summary>
      SystemColor,

      /// <summary>
      /// Edges are drawn using the surface color.
      /// </summary>
      SurfaceColor,

      /// <summary>
      /// Edges are drawn using a color that is darker than the surface color.
      /// </summary>
      DarkerThanSurface,

      /// <summary>
      /// Edges are drawn using a color that is darker darker than the surface color.
      /// </summary>
      DarkerDarkerThanSurface,

      /// <summary>
      /// Edges are drawn using a color that is lighter than the surface color.
      /// </summary>
      LighterThanSurface,

      /// <summary>
      /// Edges are drawn using a color that is lighter lighter than the surface color.
      /// </summary>
      LighterLighterThanSurface,

      /// <summary>
      /// Edges are drawn using a color that contrasts more with the surface color.
      /// </summary>
      Contrast,

      /// <summary>
      /// Edges are drawn using a color that enhances the contrast with the surface color.
      /// </summary>
      EnhancedContrast,

      /// <summary>
      /// Edges are drawn using a color that fully contrasts with the surface color.
      /// </summary>
      FullContrast
   }

   /// <summary>
   /// Contains shadow types.
   /// </summary>
   public enum ShadowStyle {
      /// <summary>
      /// Shadows are not drawn.
      /// </summary>
      NoShadow,

      /// <summary>
      /// Shadows are drawn using uniform black color.
      /// </summary>
      UniformShadow,

      /// <summary>
      /// Shadows are drawn using a gradually fading black color.
      /// </summary>
      GradualShadow
   }
}
