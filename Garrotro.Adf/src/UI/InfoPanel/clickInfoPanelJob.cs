/*
 * Builds, from an XML configuration node, the action an info panel element runs when clicked, and
 * runs it on demand. The constructor checks the configured fields according to the job type,
 * resolves the command or the static handler method, and throws when a setting is missing or the
 * type is unknown. Execute later dispatches on the same job type with the click context. A null
 * node gives a job of type None that does nothing.
 */
using System;
using System.Reflection;
using System.Xml;
using Garrotro.Adf.CommandBars;

namespace Garrotro.Adf.UI.InfoPanel
{
    /// <summary> Конфигурирует поведение элемента информационной панели при клике </summary>
    /// <remarks> Выполняет действие над объектом заданному конфигурации. Используется совместно с <see cref="LinkJob"/>, <see cref="DrawingObjectJob"/> и т.д. </remarks>
    internal class ClickInfoPanelJob : XmlObject
    {
        #region fields
        // Наименование исполняемой команды
        [XmlObjectField("@command", "")]
        private string _commandName;

        // Тип метода-обработчика события Click
        [XmlObjectField("handler/@class", "")]
        private string _methodClassName;

        // Наименование метода-обработчика события Click
        [XmlObjectField("handler/@method", "")]
        private string _methodName;
        #endregion

        #region properties

        /// <summary> Тип действия-обработчика события Click </summary>
        [XmlObjectField("@type", XmlFieldNodeFlags.Required)]
        private readonly JobType _jobType;

        /// <summary> Получить тип действия (выполняемого при "клике" по ячейке) </summary>
        public JobType ClickEventJobType
        {
            get { return _jobType; }
        }

        /// <summary> Используется ли обработчик события Click (если нет, то не позволяет выбрать ячейку) </summary>
        public bool UseClickEvent
        {
            get { return _jobType != JobType.None; }
        }

        /// <summary>
        /// Set only for the Command job type, from the application command collection.
        /// </summary>
        private readonly Command _command;
        /// <summary>
        /// Set only for the Method job type, and invoked as a static method with the context as its
        /// one argument.
        /// </summary>
        private readonly MethodInfo _handler;
        #endregion

        #region .ctors

        internal ClickInfoPanelJob(XmlNode clickEventNode)
            : base(clickEventNode)
        {
            if (clickEventNode != null)
            {
                // For a Command job the named command must exist in the application command
                // collection, and for a Method job a handler element must be present. Any type
                // other than Command, Method or None throws NotImplementedException.
                if (clickEventNode.Attributes != null)
                {
                    switch (_jobType)
                    {
                        case JobType.Command:
                            {
                                if (!_commandName.Equals(String.Empty) &&
                                    (ApplicationCommandCollection.Instance[_commandName] != null))
                                {
                                    _command = ApplicationCommandCollection.Instance[_commandName];
                                }
                                else
                                {
                                    throw new ArgumentNullException("command", "Параметр не задан или не существует команда с таким наименованием.");
                                }
                                break;
                            }
                        case JobType.Method:
                            {
                                if (clickEventNode.SelectSingleNode("handler") != null)
                                {
                                    // Resolution goes ahead when either the class name or the
                                    // method name is non-empty; the handler is looked up by name
                                    // among the public methods of the resolved type.
                                    if (!_methodClassName.Equals(String.Empty) ||
                                        !_methodName.Equals(String.Empty))
                                    {
                                        Type clickHandlerMethodClass = Common.ResolveType(_methodClassName);
                                        _handler = clickHandlerMethodClass.GetMethod(_methodName);
                                    }
                                    else
                                    {
                                        throw new ArgumentNullException("class и/или method", "Параметр(ы) не задан(ы)");
                                    }
                                }
                                else
                                {
                                    throw new ArgumentNullException("handler", "Параметры, описывающие метод для обработки события 'Click' инфопанели, отсутствуют");
                                }

                                break;
                            }
                        case JobType.None:
                            // ничего не делаем
                            break;
                        default:
                            throw new NotImplementedException("Указанный тип обработчика события 'Click' инфопанели не реализован");
                    }
                }
            }
            else
            {
                // A missing node yields a job that does nothing, and UseClickEvent is then false.
                _jobType = JobType.None;
            }
        }
        #endregion

        #region methods

        internal void Execute(IContext context)
        {
            // None, and any value without a case here, do nothing.
            switch (_jobType)
            {
                case JobType.Command:
                    {
                        ExecuteCommand(context);
                        break;
                    }

                case JobType.Method:
                    {
                        ExecuteMethod(context);
                        break;
                    }

                case JobType.None:
                    // ничего не делаем
                    break;
            }
        }

        internal void ExecuteMethod(IContext context)
        {
            // The null target means the handler must be static; it gets the context as its only
            // argument.
            _handler.Invoke(null, new object[] { context });
        }

        internal void ExecuteCommand(IContext context)
        {
            // Runs the command by its configured name through the context's owner, not through the
            // resolved Command object.
            context.Owner.ExecuteCommand(_commandName);
        }
        #endregion
    }
}
