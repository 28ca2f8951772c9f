/*
 * Exposes three shared settings (VAT rate, base currency and national currency) as static
 * properties. Each property reads the CommonBusiness parameter group through App.Session on every
 * access; nothing is cached here.
 */
using System;
using Garrotro.Adf.Properties;

namespace Garrotro.Adf.Data
{
    public sealed class GlobalSettings
    {
        private GlobalSettings instance = new GlobalSettings();
        private GlobalSettings() {
            //constructor private so only 1 instance may be used, singleton
        }

        public static decimal VATRate {
            get {
                object value = Garrotro.Adf.App.Session.GetParameterValue(CommonBusinessGroup, VATRateParameter);
                // A database NULL means the parameter is unset and raises
                // InvalidOperationException. Any other value is unboxed as decimal, so it must be
                // stored as exactly that type.
                if(value == DBNull.Value)
                    throw new InvalidOperationException(Resources.GS_VATRateMustBeSet);
                else
                    return (decimal)value;
            }
        }
        public static string BaseCurrency {
            get {
                object value = Garrotro.Adf.App.Session.GetParameterValue(CommonBusinessGroup, BaseCurrencyParameter);
                // Same rule as VATRate, except that the value must be a string.
                if(value == DBNull.Value)
                    throw new InvalidOperationException(Resources.GS_BaseCurrencyMustBeSet);
                else
                    return (string)value;
                
            }
        }

        public static string NationalCurrency {
            get {
                object value = Garrotro.Adf.App.Session.GetParameterValue(CommonBusinessGroup, NationalCurrencyParameter);
                if(value == DBNull.Value)
                    throw new InvalidOperationException(Resources.GS_NationalCurrencyMustBeSet);
                else
                    return (string)value;
                
            }
        }


        /// <summary>
        /// Group and parameter names passed to GetParameterValue. Changing them changes which
        /// stored settings are read.
        /// </summary>
        public const string CommonBusinessGroup = "CommonBusiness";
        public const string VATRateParameter = "VATRate";
        public const string BaseCurrencyParameter = "BaseCurrency";
        public const string NationalCurrencyParameter = "NationalCurrency";

    }

}
