/* Stand-in for the native services library (libmcservices.so): newsfeed, rate popup and company pages,
   with state in memory for the process. The device's screen is a line a thing shown, on stdout or appended
   to the file $MCSERVICES_SCREEN names; the news server is the lines of the file $MCSERVICES_NEWS names,
   a line that starts with '!' being urgent. */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

typedef void (*flow_callback)(void);
typedef void (*count_callback)(unsigned int);
typedef void (*popup_behaviour)(flow_callback rate, flow_callback cancel);

static int logs_enabled;
#define TRACE() do { if (logs_enabled) fprintf(stderr, "mcservices: %s\n", __func__); } while (0)

static double seconds_now(void)
{
	struct timespec now;
	clock_gettime(CLOCK_MONOTONIC, &now);
	return now.tv_sec + now.tv_nsec / 1e9;
}

static void show(const char *format, ...)
{
	const char *path = getenv("MCSERVICES_SCREEN");
	FILE *screen = path ? fopen(path, "a") : stdout;
	va_list args;
	if (!screen)
		return;
	va_start(args, format);
	vfprintf(screen, format, args);
	va_end(args);
	fputc('\n', screen);
	if (screen == stdout)
		fflush(stdout);
	else
		fclose(screen);
}

static void call(flow_callback callback)
{
	if (callback)
		callback();
}

/* Newsfeed */

struct message { char *text; int urgent, read; };

static struct message *messages;
static unsigned int message_count;
static int running, showing, sandbox, show_badge, minimum_session_duration, urgent_messages_delay;
static double started_at;
static flow_callback board_will_appear, board_did_appear, board_will_disappear, board_did_disappear;
static count_callback availability_changed, unread_count_changed;

static void forget_messages(void)
{
	for (unsigned int i = 0; i < message_count; i++)
		free(messages[i].text);
	free(messages);
	messages = NULL;
	message_count = 0;
}

static void load_messages(void)
{
	const char *path = getenv("MCSERVICES_NEWS");
	FILE *news = path ? fopen(path, "r") : NULL;
	char line[1024];
	if (!news)
		return;
	while (fgets(line, sizeof line, news)) {
		line[strcspn(line, "\r\n")] = '\0';
		if (!line[0])
			continue;
		messages = realloc(messages, (message_count + 1) * sizeof *messages);
		messages[message_count].urgent = line[0] == '!';
		messages[message_count].text = strdup(line + messages[message_count].urgent);
		messages[message_count++].read = 0;
	}
	fclose(news);
}

static unsigned int count_unread(int urgent_only)
{
	unsigned int count = 0;
	for (unsigned int i = 0; i < message_count; i++)
		count += !messages[i].read && (!urgent_only || messages[i].urgent);
	return count;
}

static unsigned int show_board(int urgent_only)
{
	unsigned int unread = count_unread(0);
	if (!running || showing)
		return 0;
	showing = 1;
	call(board_will_appear);
	for (unsigned int i = 0; i < message_count; i++) {
		if (urgent_only && (messages[i].read || !messages[i].urgent))
			continue;
		show("newsfeed: %s%s", messages[i].urgent ? "[urgent] " : "", messages[i].text);
		messages[i].read = 1;
	}
	call(board_did_appear);
	if (unread_count_changed && count_unread(0) != unread)
		unread_count_changed(count_unread(0));
	return 1;
}

void mc_newsfeed_start(const char *applicationID, const char *deviceID)
{
	TRACE();
	(void)applicationID;
	(void)deviceID;
	forget_messages();
	load_messages();
	running = 1;
	showing = 0;
	started_at = seconds_now();
	if (availability_changed)
		availability_changed(message_count > 0);
	if (unread_count_changed)
		unread_count_changed(count_unread(0));
}

unsigned int mc_newsfeed_showBoard(void)
{
	TRACE();
	return show_board(0);
}

unsigned int mc_newsfeed_canShowUrgentBoard(void)
{
	TRACE();
	return running && count_unread(1) > 0 && seconds_now() - started_at >= urgent_messages_delay;
}

unsigned int mc_newsfeed_showUrgentBoard(void)
{
	TRACE();
	return mc_newsfeed_canShowUrgentBoard() ? show_board(1) : 0;
}

void mc_newsfeed_dismissBoard(void)
{
	TRACE();
	if (!showing)
		return;
	showing = 0;
	call(board_will_disappear);
	call(board_did_disappear);
}

unsigned int mc_newsfeed_unreadMessagesCount(void) { TRACE(); return count_unread(0); }
unsigned int mc_newsfeed_unreadUrgentMessagesCount(void) { TRACE(); return count_unread(1); }
unsigned int mc_newsfeed_messagesCount(void) { TRACE(); return message_count; }
int mc_newsfeed_minimumSessionDuration(void) { TRACE(); return minimum_session_duration; }
void mc_newsfeed_setMinimumSessionDuration(int duration) { TRACE(); minimum_session_duration = duration; }
int mc_newsfeed_urgentMessagesDelay(void) { TRACE(); return urgent_messages_delay; }
void mc_newsfeed_setUrgentMessagesDelay(int duration) { TRACE(); urgent_messages_delay = duration; }
void mc_newsfeed_setSandBox(unsigned int sandBoxMode) { TRACE(); sandbox = sandBoxMode; }
void mc_newsfeed_setShowBadge(unsigned int showBadge) { TRACE(); show_badge = showBadge; }
void mc_newsfeed_setLogsEnabled(unsigned int enabled) { logs_enabled = enabled != 0; TRACE(); }
unsigned int mc_newsfeed_isRunning(void) { TRACE(); return running; }

void mc_newsfeed_reset(void)
{
	TRACE();
	running = 0;
	showing = 0;
	forget_messages();
}

void mc_newsfeed_setNewsfeedBoardWillAppearCallback(flow_callback callback) { TRACE(); board_will_appear = callback; }
void mc_newsfeed_setNewsfeedBoardDidAppearCallback(flow_callback callback) { TRACE(); board_did_appear = callback; }
void mc_newsfeed_setNewsfeedBoardWillDisappearCallback(flow_callback callback) { TRACE(); board_will_disappear = callback; }
void mc_newsfeed_setNewsfeedBoardDidDisappearCallback(flow_callback callback) { TRACE(); board_did_disappear = callback; }
void mc_newsfeed_setNewsfeedAvailabilityChangedCallback(count_callback callback) { TRACE(); availability_changed = callback; }
void mc_newsfeed_setNewsfeedUnreadMessagesCountChangedCallback(count_callback callback) { TRACE(); unread_count_changed = callback; }

/* Rate popup */

static unsigned int question_limit, popups_shown;
static double minimum_active_time, rate_started_at;
static char *title_text, *message_text, *cancel_text, *rate_text;
static flow_callback popup_will_appear, popup_did_appear, popup_will_disappear, popup_did_disappear;
static popup_behaviour show_popup_behaviour;
static int rate_started, rated, popup_showing, ignore_app_on_background_once;

static void keep_text(char **kept, const char *text)
{
	free(*kept);
	*kept = strdup(text ? text : "");
}

static void close_popup(void)
{
	if (!popup_showing)
		return;
	popup_showing = 0;
	call(popup_will_disappear);
	call(popup_did_disappear);
}

static void rate_action(void)
{
	rated = 1;
	close_popup();
}

void mc_rate_startWithDelegate(unsigned int questionLimitPerVersion, double minimumActiveTimePerSession,
	const char *titleText, const char *messageText, const char *cancelText, const char *rateText,
	flow_callback willAppear, flow_callback didAppear, flow_callback willDisappear, flow_callback didDisappear,
	popup_behaviour showRatePopupBehaviour)
{
	TRACE();
	question_limit = questionLimitPerVersion;
	minimum_active_time = minimumActiveTimePerSession;
	keep_text(&title_text, titleText);
	keep_text(&message_text, messageText);
	keep_text(&cancel_text, cancelText);
	keep_text(&rate_text, rateText);
	popup_will_appear = willAppear;
	popup_did_appear = didAppear;
	popup_will_disappear = willDisappear;
	popup_did_disappear = didDisappear;
	show_popup_behaviour = showRatePopupBehaviour;
	rate_started = 1;
	rated = 0;
	popup_showing = 0;
	popups_shown = 0;
	ignore_app_on_background_once = 0;
	rate_started_at = seconds_now();
}

int mc_rate_canShowRatePopup(void)
{
	TRACE();
	return rate_started && !rated && popups_shown < question_limit && seconds_now() - rate_started_at >= minimum_active_time;
}

int mc_rate_showRatePopupWithId(const char *identifier)
{
	TRACE();
	if (!mc_rate_canShowRatePopup())
		return 0;
	popup_showing = 1;
	popups_shown++;
	call(popup_will_appear);
	if (show_popup_behaviour)
		show_popup_behaviour(rate_action, close_popup);
	else
		show("rate popup: %s | %s | [%s] [%s] | %s", title_text, message_text, cancel_text, rate_text, identifier ? identifier : "");
	call(popup_did_appear);
	/* There is no player to press a button of the native popup: it closes as cancel. */
	if (!show_popup_behaviour)
		close_popup();
	return 1;
}

int mc_rate_showRatePopup(void)
{
	TRACE();
	return mc_rate_showRatePopupWithId(NULL);
}

int mc_rate_requestIgnoreAppOnBackgroundOnce(void)
{
	TRACE();
	if (!rate_started)
		return 0;
	ignore_app_on_background_once = 1;
	return 1;
}

/* Company pages */

void mc_displayCustomerSupportPage(void) { TRACE(); show("page: customer support"); }
void mc_displayMoreGamesPage(void) { TRACE(); show("page: more games"); }
void mc_displayCorporateInfo(void) { TRACE(); show("page: corporate info"); }
